// Stand-in for DevExpress.XamarinForms.Scheduler's DayView: it holds the days shown (DayCount
// consecutive days, today's first until Days is set) and the appointments bound to its data
// storage, and raises Tap for the appointment a user taps (TapAppointment, as there is no touch
// screen). Work days and work time are kept as the text the XAML gives; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/scheduler", "DevExpress.XamarinForms.Scheduler")]

namespace DevExpress.XamarinForms.Scheduler
{
    public enum SnapToCellsMode
    {
        Never
    }

    public class DayView : View
    {
        public static readonly BindableProperty DaysProperty = BindableProperty.Create(nameof(Days), typeof(IReadOnlyList<DateTime>), typeof(DayView), null,
            defaultValueCreator: b => GiorniDa(DateTime.Today, ((DayView)b).DayCount));

        public static readonly BindableProperty DayCountProperty = BindableProperty.Create(nameof(DayCount), typeof(int), typeof(DayView), 1,
            propertyChanged: (b, vecchio, nuovo) => ((DayView)b).Days = GiorniDa(((DayView)b).Days.FirstOrDefault(), (int)nuovo));

        public static readonly BindableProperty ShowWorkTimeOnlyProperty = BindableProperty.Create(nameof(ShowWorkTimeOnly), typeof(bool), typeof(DayView), false);

        private SchedulerDataStorage _dataStorage;

        public IReadOnlyList<DateTime> Days
        {
            get => (IReadOnlyList<DateTime>)GetValue(DaysProperty);
            set => SetValue(DaysProperty, value);
        }

        public int DayCount
        {
            get => (int)GetValue(DayCountProperty);
            set => SetValue(DayCountProperty, value);
        }

        public bool ShowWorkTimeOnly
        {
            get => (bool)GetValue(ShowWorkTimeOnlyProperty);
            set => SetValue(ShowWorkTimeOnlyProperty, value);
        }

        /// <summary>E.g. "Monday, Tuesday".</summary>
        public string WorkDays { get; set; }

        /// <summary>E.g. "7:00:00-20:00:00".</summary>
        public string WorkTime { get; set; }

        public DayOfWeek FirstDayOfWeek { get; set; }

        public SnapToCellsMode SnapToCellsMode { get; set; }

        public SchedulerDataStorage DataStorage
        {
            get => _dataStorage;
            set
            {
                _dataStorage = value;
                SetInheritedBindingContext(value, BindingContext);
            }
        }

        public event EventHandler<SchedulerGestureEventArgs> Tap;

        /// <summary>
        /// The user taps the appointment whose mapped Id equals <paramref name="id"/> in the
        /// data source's AppointmentsSource; Tap is raised with it.
        /// </summary>
        public void TapAppointment(object id)
        {
            var origine = DataStorage.DataSource;
            var idTrovato = origine.AppointmentsSource.Cast<object>()
                .Select(a => a.GetType().GetProperty(origine.AppointmentMappings.Id).GetValue(a))
                .FirstOrDefault(v => Equals(v, id));
            if (idTrovato == null)
            {
                throw new ArgumentException("Nessun appuntamento con Id " + id, nameof(id));
            }
            Tap?.Invoke(this, new SchedulerGestureEventArgs(new AppointmentInfo(new AppointmentItem(idTrovato))));
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_dataStorage != null)
            {
                SetInheritedBindingContext(_dataStorage, BindingContext);
            }
        }

        private static IReadOnlyList<DateTime> GiorniDa(DateTime primo, int numero)
        {
            return Enumerable.Range(0, numero).Select(i => primo.Date.AddDays(i)).ToList();
        }
    }

    public class SchedulerDataStorage : BindableObject
    {
        private DataSource _dataSource;

        public DataSource DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                SetInheritedBindingContext(value, BindingContext);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_dataSource != null)
            {
                SetInheritedBindingContext(_dataSource, BindingContext);
            }
        }
    }

    public class DataSource : BindableObject
    {
        public static readonly BindableProperty AppointmentsSourceProperty = BindableProperty.Create(nameof(AppointmentsSource), typeof(IEnumerable), typeof(DataSource));

        public static readonly BindableProperty AppointmentLabelsSourceProperty = BindableProperty.Create(nameof(AppointmentLabelsSource), typeof(IEnumerable), typeof(DataSource));

        public static readonly BindableProperty AppointmentStatusesSourceProperty = BindableProperty.Create(nameof(AppointmentStatusesSource), typeof(IEnumerable), typeof(DataSource));

        public IEnumerable AppointmentsSource
        {
            get => (IEnumerable)GetValue(AppointmentsSourceProperty);
            set => SetValue(AppointmentsSourceProperty, value);
        }

        public IEnumerable AppointmentLabelsSource
        {
            get => (IEnumerable)GetValue(AppointmentLabelsSourceProperty);
            set => SetValue(AppointmentLabelsSourceProperty, value);
        }

        public IEnumerable AppointmentStatusesSource
        {
            get => (IEnumerable)GetValue(AppointmentStatusesSourceProperty);
            set => SetValue(AppointmentStatusesSourceProperty, value);
        }

        public AppointmentMappings AppointmentMappings { get; set; }

        public AppointmentLabelMappings AppointmentLabelMappings { get; set; }

        public AppointmentStatusMappings AppointmentStatusMappings { get; set; }
    }

    /// <summary>Names of the source items' properties.</summary>
    public class AppointmentMappings
    {
        public string Id { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
        public string LabelId { get; set; }
        public string Location { get; set; }
        public string AllDay { get; set; }
        public string StatusId { get; set; }
        public string Description { get; set; }
        public string RecurrenceInfo { get; set; }
    }

    public class AppointmentLabelMappings
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string Color { get; set; }
    }

    public class AppointmentStatusMappings
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string Color { get; set; }
    }

    public class SchedulerGestureEventArgs : EventArgs
    {
        public SchedulerGestureEventArgs(AppointmentInfo appointmentInfo)
        {
            AppointmentInfo = appointmentInfo;
        }

        public AppointmentInfo AppointmentInfo { get; }
    }

    public class AppointmentInfo
    {
        public AppointmentInfo(AppointmentItem appointment)
        {
            Appointment = appointment;
        }

        public AppointmentItem Appointment { get; }
    }

    public class AppointmentItem
    {
        public AppointmentItem(object id)
        {
            Id = id;
        }

        public object Id { get; }
    }
}
