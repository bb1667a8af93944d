/*
 * Backs a colleague's schedule page, showing their planned interventions and requested permits as
 * scheduler appointments, with status and priority legends. The constructor decides whether the
 * schedule may be shown and fills the legends through the abstract converters. It then starts
 * LoadData without awaiting it, so data arrives later through the notifying setters. The Refresh
 * command runs the same LoadData path, which fetches interventions first and permits second.
 * Derived classes supply the no-connection notice, the phone call and the conversions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ColorConverters;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Scheduler;
using TicketEnumerazioni;

namespace CyroLio.ViewModelsBase.Centrali.Colleghi
{
    public abstract class CollegaPageViewModelBase : ViewModelBase
    {
        private bool _canVisualizzarePianifica;
        private ObservableCollection<InterventoEsportato> _interventiCollega;
        private ObservableCollection<AppointmentViewModel> _appointments;
        private string _messaggioPerUtente;
        private bool _isRefreshing;

        /// <summary>
        /// Called when the schedule fetch returns null, which LoadData treats as no connection.
        /// </summary>
        protected abstract Task ShowInternetAssente();

        protected abstract Task Chiama();

        /// <summary>
        /// Invoked from the base constructor for every StatoIntervento value, so overrides run
        /// before the derived constructor body and must not depend on fields that body sets.
        /// </summary>
        protected abstract AppointmentStatusViewModel ConvertStatus(StatoIntervento stato);

        protected abstract AppointmentLabelsViewModel ConvertLabel(EnumPriorita priorita);

        protected CollegaPageViewModelBase(CollegaViewModel collega)
        {
            Collega = collega;
            // True only if the colleague has a non-empty operator id and either the user may view
            // colleagues' plans remotely or the entry is the user's own; when false, LoadData does
            // nothing and the collections stay null.
            CanVisualizzarePianifica = (CostantiApp.Utente.PuoVisualizzarePianificazioneColleghiDaRemoto || collega.SonoIo) && collega.GetIdOperatore() != Guid.Empty;
            SchedulerStartDate = DateTime.Today;
            var enumVals = (StatoIntervento[])Enum.GetValues(typeof(StatoIntervento));
            AppointmentStatuses = new ObservableCollection<AppointmentStatusViewModel>(enumVals.Select(ConvertStatus));
            var enumLabels = (EnumPriorita[])Enum.GetValues(typeof(EnumPriorita));
            AppointmentLabels = new ObservableCollection<AppointmentLabelsViewModel>(enumLabels.Select(ConvertLabel));
            // Not awaited, so construction finishes before the fetch completes.
            LoadData();
        }

        private async Task LoadData()
        {
            if (!CanVisualizzarePianifica)
            {
                return;
            }

            IsRefreshing = true;
            // Set before fetching so the empty-list text is ready if no interventions come back.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Interventi");
            var interventiCollega = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetPianificaOperatore(Collega.GetIdOperatore());
            IsRefreshing = false;

            // A null result is read as missing connectivity, distinct from an empty list; the
            // existing collections are left as they were.
            if (interventiCollega == null)
            {
                await ShowInternetAssente();
                return;
            }
            InterventiCollega = new ObservableCollection<InterventoEsportato>(interventiCollega);
            // Both collections are replaced on each load rather than cleared, so bindings receive
            // a fresh instance through the setters.
            Appointments = new ObservableCollection<AppointmentViewModel>(interventiCollega.Select(i => new AppointmentViewModel(i)));
            var permessi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetPermessiRichiestiOperatore(Collega.GetIdOperatore());
            // Permits are appended after interventions; a null result leaves the appointments with
            // interventions only.
            if (permessi != null)
            {
                foreach (var permesso in permessi)
                {
                    Appointments.Add(new AppointmentViewModel(permesso));
                }
            }

        }

        public CollegaViewModel Collega { get; }

        public bool CanVisualizzarePianifica
        {
            get { return _canVisualizzarePianifica; }
            private set
            {
                if (_canVisualizzarePianifica == value)
                {
                    return;
                }
                _canVisualizzarePianifica = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<InterventoEsportato> InterventiCollega
        {
            get { return _interventiCollega; }
            set
            {
                if (_interventiCollega == value)
                {
                    return;
                }
                _interventiCollega = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<AppointmentViewModel> Appointments
        {
            get { return _appointments; }
            set
            {
                if (_appointments == value)
                {
                    return;
                }
                _appointments = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<AppointmentStatusViewModel> AppointmentStatuses { get; set; }

        public ObservableCollection<AppointmentLabelsViewModel> AppointmentLabels { get; set; }

        public string MessaggioPerUtente
        {
            get { return _messaggioPerUtente; }
            set
            {
                if (_messaggioPerUtente == value)
                {
                    return;
                }
                _messaggioPerUtente = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// No equality check, so every assignment raises PropertyChanged, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public string MaterialGreen => MaterialColors.Green;

        public DateTime SchedulerStartDate { get; set; }

        public ICommand Refresh => new RelayCommand(ExeRefresh);

        private async void ExeRefresh()
        {
            await LoadData();
        }

        /// <summary>
        /// Can execute only when the colleague has a non-blank phone number.
        /// </summary>
        public ICommand ChiamaCommand => new RelayCommand(ExeChiama, () => !string.IsNullOrWhiteSpace(Collega.NumeroTelefono));

        private async void ExeChiama()
        {
            await Chiama();
        }
    }
}
