/*
 * Lists the current operator's permissions, filtered by an end-date threshold, with refresh,
 * deletion and navigation. LoadPermessi fetches the operator's permissions from the online
 * repository and sets the no-permissions message. It then replaces PermessiOperatore, or calls
 * ShowInternetAssente on a null reply. The constructor, Refresh and EliminaPermesso all run it.
 * PermessiOperatoreFiltrati is recomputed on each read and notified whenever PermessiOperatore or
 * DataMinima changes. Navigation to the request form, to a single permission and to the calendar
 * is left to the subclass.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Permessi
{
    public abstract class ListPermessiOperatoreViewModelBase : ViewModelBase
    {
        private ObservableCollection<PermessoOperatoreEsportato> _permessiOperatore;
        /// <summary>
        /// True until the first LoadPermessi finishes, so the refresh indicator is not raised for
        /// the load started by the constructor.
        /// </summary>
        private bool _firstLoad = true;
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        /// <summary>
        /// Evaluated when the instance is created, giving yesterday at midnight.
        /// </summary>
        private DateTime _dataMinima = DateTime.Today.AddDays(-1);

        protected abstract Task ShowInternetAssente();
        /// <summary>
        /// The base class calls these navigation methods without awaiting, so their tasks are not
        /// observed here.
        /// </summary>
        protected abstract Task NavigaRichiediPermesso();
        protected abstract Task NavigaAPermessoOperatore(PermessoOperatoreEsportato permesso);
        protected abstract Task NavigaACalendarioPermessi();
        
        protected ListPermessiOperatoreViewModelBase()
        {
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_PermessiOperatore");
            // Commands are created once here, so bindings see the same instances on every read.
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<PermessoOperatoreEsportato>(ExeTap);
            LoadPermessi();
        }

        private async Task LoadPermessi()
        {
            if (!_firstLoad) IsRefreshing = true;
            var permessi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetPermessiRichiestiOperatore(CostantiApp.Utente.IdOperatore, false, null);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_PermessiOperatore");
            if (permessi == null)
            {
                await ShowInternetAssente();
            }
            else
            {
                PermessiOperatore = new ObservableCollection<PermessoOperatoreEsportato>(permessi);
            }
            // Cleared on both branches, after the no-connection prompt has been awaited.
            IsRefreshing = false;

            _firstLoad = false;
        }

        public ObservableCollection<PermessoOperatoreEsportato> PermessiOperatore
        {
            get { return _permessiOperatore; }
            set
            {
                if (Equals(_permessiOperatore, value)) return;
                _permessiOperatore = value;
                RaisePropertyChanged("PermessiOperatore");
                RaisePropertyChanged(() => PermessiOperatoreFiltrati);
            }
        }
        public ObservableCollection<PermessoOperatoreEsportato> PermessiOperatoreFiltrati
        {
            get
            {
                // Null or empty lists are returned as they are; otherwise each read builds a new
                // collection. With DataMinima at yesterday midnight, a permission ending yesterday
                // at 18:00 stays and one ending two days ago is dropped. One with no DataFine is
                // also dropped, because the lifted comparison with null is false.
                if (PermessiOperatore == null || !PermessiOperatore.Any()) return PermessiOperatore;
                return new ObservableCollection<PermessoOperatoreEsportato>(PermessiOperatore.Where(p => p.DataFine >= DataMinima));
            }
        }

        public DateTime DataMinima
        {
            get { return _dataMinima; }
            set
            {
                if (_dataMinima == value) return;
                _dataMinima = value;
                RaisePropertyChanged("DataMinima");
                RaisePropertyChanged(() => PermessiOperatoreFiltrati);
            }
        }

        public string MessaggioPerUtente
        {
            get { return _messaggioPerUtente; }
            set
            {
                if (_messaggioPerUtente == value) return;
                _messaggioPerUtente = value;
                RaisePropertyChanged("MessaggioPerUtente");
            }
        }
        
        public ICommand Refresh { get; private set; }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                if (_isRefreshing == value) return;
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        /// <summary>
        /// The load is started without awaiting, so ExeRefresh returns at the load's first await.
        /// </summary>
        private void ExeRefresh()
        {
            LoadPermessi();
        }


        public ICommand Tap { get; private set; }

        private void ExeTap(PermessoOperatoreEsportato permesso)
        {
            if (permesso == null) return;
            NavigaAPermessoOperatore(permesso);
        }

        public async Task<bool> EliminaPermesso(PermessoOperatoreEsportato permessoOperatoreEsportato)
        {
            try
            {
                // The list is reloaded whether deletion succeeds, fails or throws. Any exception,
                // including one from a null argument, makes the method return false.
                var esito = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.EliminaPermessoOperatore(permessoOperatoreEsportato.IdPermessoOperatore);
                await LoadPermessi();
                return esito;
            }
            catch (Exception)
            {
                await LoadPermessi();
                return false;
            }
        }

        public ICommand RichiediPermessoCommand
        {
            get
            {
                return new RelayCommand(() => { NavigaRichiediPermesso(); });
            }
        }

        public ICommand VisualizzaCalendarioPermessi
        {
            get
            {
                return new RelayCommand(() => { NavigaACalendarioPermessi(); });
            }
        }
    }
}
