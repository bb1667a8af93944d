/*
 * Loads interventions near the device's current position within a selectable radius and publishes
 * them, with a status text and a busy flag, for a bound view. The constructor fetches nothing. A
 * load starts from a subclass call to LoadInterventi, from the Refresh command, from Ricarica
 * after a first load, or when DistanzaMassima changes. Each load reads the position, then queries
 * the online repository with latitude, longitude and radius. It then either replaces Interventi or
 * reports the problem through MostraMessaggio and ShowInternetAssente, which subclasses supply.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Interfacce;
using ModelProject;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public abstract class ListInterventiViciniViewModelBase : ViewModelBase
    {
        private ObservableCollection<InterventoEsportato> _interventi;
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        private ObservableCollection<double> _distanze;
        private double _distanzaMassima;

        protected ListInterventiViciniViewModelBase()
        {
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Interventi");
            Interventi = new ObservableCollection<InterventoEsportato>();
            // Radius choices offered to the view; the default of 5 set below is one of them.
            Distanze = new ObservableCollection<double> { 3, 5, 10, 20, 30, 40, 50, 100, 150, 200, 250, 300, 350, 400, 450, 500 };
            // Writing the field instead of DistanzaMassima skips that setter's notification and
            // its LoadInterventi call, so construction starts no request.
            _distanzaMassima = 5;
            Tap = new RelayCommand<InterventoEsportato>(ExeTap);
            Refresh = new RelayCommand(ExeRefresh);
            // Keeps Ricarica inert until LoadInterventi has run at least once.
            GiaCaricato = false;
        }

        /// <summary>
        /// Clears IsRefreshing on every path that returns normally. Interventi changes only on a
        /// successful response, so a failure leaves the previous list shown.
        /// </summary>
        protected async Task LoadInterventi()
        {
            IsRefreshing = true;
            var pos = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();
            ApiResult<System.Collections.Generic.List<InterventoEsportato>> api = null;
            // Set before the outcome is known, so even a failed attempt lets Ricarica try again.
            GiaCaricato = true;
            if (pos != null)
            {

                api = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetInterventiVicini(pos.Latitudine, pos.Longitudine, DistanzaMassima);
            }
            else
            {
                // Without a position no request is made: the error is shown, the status text
                // switches and the method returns.
                MostraMessaggio(CostantiApp.ResourceManager.GetString("Messaggio_ErroreLocalizzazione"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"));
                MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Interventi");
                IsRefreshing = false;
                return;
            }
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Interventi");
            IsRefreshing = false;
            // A null result from the repository is treated as no connection.
            if (api == null)
            {
                await ShowInternetAssente();
            }
            else
            {
                if (!api.Success)
                {
                    // Only the exact error string UNAUTHORIZED gets the authorization message; any
                    // other failure gets the generic one.
                    if (api.Error == "UNAUTHORIZED")
                    {
                        MostraMessaggio(CostantiApp.ResourceManager.GetString("Messaggio_ErroreAutorizzazione"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"));
                    }
                    else
                    {
                        MostraMessaggio(CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"));

                    }
                }
                else
                {
                    // A new collection replaces the old one, so the Interventi setter raises its
                    // notification and the view rebinds.
                    Interventi = new ObservableCollection<InterventoEsportato>(api.Result);
                }
            }
        }
        /// <summary>
        /// Does nothing before the first load, so an early call cannot start a fetch on its own.
        /// </summary>
        public async Task Ricarica()
        {
            if (GiaCaricato)
                await LoadInterventi();


        }
        public bool GiaCaricato { get; set; }
        public ObservableCollection<InterventoEsportato> Interventi
        {
            get
            {
                return _interventi;
            }
            set
            {
                if (_interventi == value)
                {
                    return;
                }

                _interventi = value;
                RaisePropertyChanged("Interventi");
            }
        }
        public string MessaggioPerUtente
        {
            get
            {
                return _messaggioPerUtente;
            }
            set
            {
                if (_messaggioPerUtente == value)
                {
                    return;
                }

                _messaggioPerUtente = value;
                RaisePropertyChanged("MessaggioPerUtente");
            }
        }
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }

                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }
        public ObservableCollection<double> Distanze
        {
            get { return _distanze; }
            set
            {
                if (_distanze == value)
                    return;
                _distanze = value;
                RaisePropertyChanged("Distanze");
            }
        }
        public double DistanzaMassima
        {
            get { return _distanzaMassima; }
            set
            {
                if (_distanzaMassima == value)
                    return;
                _distanzaMassima = value;
                RaisePropertyChanged("DistanzaMassima");
                // Starts a reload for the new radius; the task is not awaited, so the setter
                // returns before the request completes.
                LoadInterventi();
            }
        }
        public ICommand Tap { get; private set; }
        public ICommand Refresh { get; private set; }
        private void ExeRefresh()
        {
            // Same unawaited call as in the DistanzaMassima setter.
            LoadInterventi();
        }
        public abstract void ExeTap(InterventoEsportato intervento);
        protected abstract Task ShowInternetAssente();
        protected abstract void MostraMessaggio(string messaggio, string titolo);
    }
}
