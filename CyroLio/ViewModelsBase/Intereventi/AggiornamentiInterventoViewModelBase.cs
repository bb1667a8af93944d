/*
 * Loads and shows the updates recorded for one intervention, fetched from the online repository by
 * the intervention's id. The constructor sets a loading message and starts LoadAggiornamenti, and
 * the Refresh command runs the same method again. Each run raises IsRefreshing around the request,
 * then swaps the message for the no-updates text. A null result is taken as missing connectivity
 * and handed to the subclass's ShowInternetAssente, while a list replaces Aggiornamenti as a new
 * collection.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public abstract class AggiornamentiInterventoViewModelBase : ViewModelBase
    {
        private InterventoEsportato _intervento;
        private ObservableCollection<AggiornamentoInterventoEsportato> _aggiornamenti;
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        
        /// <summary>
        /// Awaited by LoadAggiornamenti only when the repository returns null; the previous
        /// Aggiornamenti stays in place.
        /// </summary>
        protected abstract Task ShowInternetAssente();

        protected AggiornamentiInterventoViewModelBase(InterventoEsportato intervento)
        {
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_AggiornamentiIntervento");
            _intervento = intervento;
            // Not awaited, so the constructor returns while the request is pending and the bound
            // properties fill in later through change notifications.
            LoadAggiornamenti();
        }

        public string NomeIntervento
        {
            get
            {
                return _intervento.Titolo;
            }
        }

        public string DescrizioneIntervento
        {
            get
            {
                return _intervento.Descrizione;
            }
        }

        public ObservableCollection<AggiornamentoInterventoEsportato> Aggiornamenti
        {
            get { return _aggiornamenti; }
            set
            {
                if (Equals(_aggiornamenti, value)) return;
                _aggiornamenti = value;
                RaisePropertyChanged("Aggiornamenti");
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

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                if (_isRefreshing == value) return;
                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        private async Task LoadAggiornamenti()
        {
            IsRefreshing = true;
            var aggiornamenti = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetAggiornamentiIntervento(_intervento.IdIntervento);
            // Set after every completed request, whatever its result, replacing the loading text
            // set in the constructor.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_AggiornamentiIntervento");
            IsRefreshing = false;
            if (aggiornamenti == null)
            {
                await ShowInternetAssente();
                return;
            }
            Aggiornamenti = new ObservableCollection<AggiornamentoInterventoEsportato>(aggiornamenti);
        }

        public ICommand Refresh
        {
            get
            {
                // Each read of Refresh builds a new RelayCommand over the same handler.
                return new RelayCommand(ExeRefresh);
            }
        }

        /// <summary>
        /// Declared async void so it matches the Action that RelayCommand takes.
        /// </summary>
        private async void ExeRefresh()
        {
            await LoadAggiornamenti();
        }
    }
}
