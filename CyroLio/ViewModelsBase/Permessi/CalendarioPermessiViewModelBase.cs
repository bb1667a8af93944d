/*
 * Builds the calendar of operators' absence permissions. The constructor sets the scheduler to
 * start today, defines two labels whose colors come from the subclass's ConvertHexToColor, and
 * starts LoadPermessi; the Refresh command runs the same method again. LoadPermessi asks the
 * online repository for permissions, passing yesterday as the date argument, maps each one to an
 * AppointmentViewModel and replaces Appointments. A null reply goes to ShowInternetAssente
 * instead.
 */
using ColorConverters;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Scheduler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Permessi
{
    public abstract class CalendarioPermessiViewModelBase : ViewModelBase
    {
        private ObservableCollection<AppointmentViewModel> _appointments;
        private ObservableCollection<AppointmentLabelsViewModel> _appointmentLabels;

        protected abstract Task ShowInternetAssente();

        protected CalendarioPermessiViewModelBase()
        {
            SchedulerStartDate = DateTime.Today;
            // Label ids must match the LabelId values set in LoadPermessi: 1 for a permission
            // without a confirmation date, 2 for a confirmed one.
            var labels = new List<AppointmentLabelsViewModel>
            {
                new AppointmentLabelsViewModel{ Id = 1, Caption = "Richiesto", Color = ConvertHexToColor(MaterialColors.Gray) },
                new AppointmentLabelsViewModel{ Id = 2, Caption = "Confermato", Color = ConvertHexToColor(MaterialColors.Green) }
            };
            AppointmentLabels = new ObservableCollection<AppointmentLabelsViewModel>(labels);
            // Not awaited, so Appointments fills in after the constructor has returned.
            LoadPermessi();
        }

        private async Task LoadPermessi()
        {
            // Passes null where the operator list passes the current operator's id.
            var permessiRaw = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetPermessiRichiestiOperatore(null, true, DateTime.Today.AddDays(-1));
            if (permessiRaw == null)
            {
                await ShowInternetAssente();
                return;
            }
            // Select is lazy; the ObservableCollection constructor enumerates it once, building
            // every appointment there. Each subject appends " assente" to the operator name, so
            // "Op1" gives "Op1 assente".
            var permessi = permessiRaw.Select(p =>
            {
                var apt = new AppointmentViewModel
                {
                    Id = p.IdPermessoOperatore,
                    AllDay = false,
                    Subject = p.NomeOperatore + " assente",
                    IsIntervento = false,
                    LabelId = p.DataConfermaPermesso.HasValue ? 2 : 1,
                    PermessoModel = p
                };
                // Without both dates, Start and End stay at default(DateTime).
                if (p.DataInizio.HasValue && p.DataFine.HasValue)
                {
                    apt.Start = p.DataInizio.Value;
                    apt.End = p.DataFine.Value;
                }
                return apt;
            });
            Appointments = new ObservableCollection<AppointmentViewModel>(permessi);
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor
        /// body and must not rely on state set there.
        /// </summary>
        protected abstract object ConvertHexToColor(string hex);

        public ObservableCollection<AppointmentViewModel> Appointments
        {
            get { return _appointments; }
            set
            {
                if (Equals(_appointments, value)) return;
                _appointments = value;
                RaisePropertyChanged("Appointments");
            }
        }

        public ObservableCollection<AppointmentLabelsViewModel> AppointmentLabels
        {
            get { return _appointmentLabels; }
            set
            {
                if (Equals(_appointmentLabels, value)) return;
                _appointmentLabels = value;
                RaisePropertyChanged("AppointmentLabels");
            }
        }

        /// <summary>
        /// Raises no change notification and is set only in the constructor.
        /// </summary>
        public DateTime SchedulerStartDate { get; set; }

        public ICommand Refresh
        {
            get
            {
                return new RelayCommand(ExeRefresh);
            }
        }

        private async void ExeRefresh()
        {
            await LoadPermessi();
        }
    }
}
