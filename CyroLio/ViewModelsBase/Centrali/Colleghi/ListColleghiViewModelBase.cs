/*
 * Loads the colleague list for the current user and exposes it with refresh and tap commands. The
 * constructor sets the initial loading message, creates the commands once, then starts
 * LoadColleghi without awaiting it. LoadColleghi reads the device position and asks the online
 * repository for colleagues using that position. It then puts a synthetic entry for the user at
 * the top of the list. Derived classes provide the no-connection notice and the navigation to a
 * colleague's page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;

namespace CyroLio.ViewModelsBase.Centrali.Colleghi
{
    public abstract class ListColleghiViewModelBase : ViewModelBase
    {
        private bool _isRefreshing;
        private string _messaggioPerUtente;
        private ObservableCollection<CollegaViewModel> _colleghi;
        private bool _sonoLocalizzato;

        protected abstract Task ShowInternetAssente();

        protected abstract Task NavigaPaginaCollega(CollegaViewModel collega, string titolo);

        protected ListColleghiViewModelBase()
        {
            // Written to the field directly, so no change notification is raised during
            // construction.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Colleghi");
            Tap = new RelayCommand<CollegaViewModel>(ExeTap);
            Refresh = new RelayCommand(ExeRefresh);
            LoadColleghi();
        }

        private async Task LoadColleghi()
        {
            IsRefreshing = true;
            var loc = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();
            // A null position still lets the query run, with null latitude and longitude.
            SonoLocalizzato = loc != null;
            var colleghi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.GetColleghi(CostantiApp.Utente.Username,loc?.Latitudine,loc?.Longitudine);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Colleghi");
            IsRefreshing = false;

            // Null means the request failed, and the previous Colleghi list is kept.
            if (colleghi == null)
            {
                await ShowInternetAssente();
                return;
            }

            // The user's own entry, flagged SonoIo; its update time is DateTime.MinValue, so
            // PosizioneAggiornata is false for it, and CostantiApp.Utente.IdOperatore must hold a
            // value here.
            var collegaPersonale = new CollegaViewModel(new CollegaEsportato
            {
                Username = CostantiApp.Utente.Username,
                Nome = CostantiApp.Utente.NomeCognome,
                Distanza = 0,
                UltimoAggiornamento = new DateTime(),
                NumeroTelefono = null,
                IdOperatore = CostantiApp.Utente.IdOperatore.Value,
                IsReperibile = CostantiApp.Utente.IsReperibile
            },true);

            Colleghi = new ObservableCollection<CollegaViewModel>(colleghi.Select((c => new CollegaViewModel(c))));
            // Inserted at index 0, so after each successful load the user comes first.
            Colleghi.Insert(0, collegaPersonale);

        }

        public ObservableCollection<CollegaViewModel> Colleghi
        {
            get { return _colleghi; }
            set
            {
                // Always raises PropertyChanged, even when the same list is assigned again.
                _colleghi = value;
                RaisePropertyChanged(()=> this.Colleghi);
            }
        }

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

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(()=> IsRefreshing);
            }
        }

        public bool SonoLocalizzato
        {
            get { return _sonoLocalizzato; }
            set
            {
                if (_sonoLocalizzato == value)
                {
                    return;
                }
                _sonoLocalizzato = value;
                RaisePropertyChanged();
            }
        }

        public ICommand Refresh { get; }

        private async void ExeRefresh()
        {
            await LoadColleghi();
        }

        public ICommand Tap { get; }

        private async void ExeTap(CollegaViewModel collega)
        {
            // The colleague's name is used as the page title.
            await NavigaPaginaCollega(collega,collega.Nome);
        }
    }
}
