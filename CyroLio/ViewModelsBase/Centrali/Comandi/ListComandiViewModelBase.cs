/*
 * Loads the commands of one central unit and exposes them for binding. The constructor sets the
 * waiting text and starts LoadComandi. LoadComandi fetches raw Comando records from the online
 * repository and switches MessaggioPerUtente to the no-commands text. On success it replaces
 * Comandi with the view models built by the parser the subclass returns from GetParserComandi. Tap
 * forwards the tapped item to ExeTap, which the subclass implements.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using ModelProject.Bidirezionalita;
using CyroLio.Helpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Comandi
{
    public abstract class ListComandiViewModelBase : ViewModelBase
    {
        private bool _loading;
        private string _messaggioPerUtente;
        private ObservableCollection<ComandoViewModelBase> _comandi;
        protected readonly Guid IdCentrale;
        private bool _isRefreshing;
        protected abstract Task<ComandoViewModelBase.RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale, string messaggioTitoloMessaggioAttenzione,
            string messaggioOk, string messaggioAnnulla);
        /// <summary>
        /// Turns the fetched Comando records for IdCentrale into view models; called once for each
        /// successful load.
        /// </summary>
        protected abstract ParserComandiBase GetParserComandi();
        protected abstract Task MostraMessaggio(string titolo, string messaggio);
        protected abstract Task ShowInternetAssente();

        protected ListComandiViewModelBase(Guid idCentrale)
        {
            // Shown while loading; replaced as soon as the fetch ends, whatever its outcome, so an
            // empty list then reads as having no commands.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Comandi");
            IdCentrale = idCentrale;
            Tap = new RelayCommand<ComandoViewModelBase>(ExeTap);
            Comandi = new ObservableCollection<ComandoViewModelBase>();
            // Started without being awaited; Comandi holds the empty collection set above until
            // the load finishes.
            LoadComandi();
        }

        private async Task LoadComandi()
        {
            Loading = true;
            List<Comando> comandi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.GetComandiCentrale(CostantiApp.Utente.IsOperatore, IdCentrale);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Comandi");
            Loading = false;
            // A null reply from the repository is reported as a command error, and Comandi keeps
            // its empty collection.
            if (comandi == null)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreComandi"));
                return;
            }

            ParserComandiBase parser = GetParserComandi();
            // Replaces the whole collection instead of adding to it, so bindings see one Comandi
            // change notification.
            Comandi = new ObservableCollection<ComandoViewModelBase>(parser.Parse(IdCentrale, comandi));
        }

        public bool Loading
        {
            get => _loading;
            set
            {
                if (_loading == value)
                    return;
                _loading = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The setter compares references, so only assigning a different collection raises a
        /// notification.
        /// </summary>
        public ObservableCollection<ComandoViewModelBase> Comandi
        {
            get => _comandi;
            set
            {
                if (_comandi == value)
                    return;
                _comandi = value;
                RaisePropertyChanged();
            }
        }

        public string MessaggioPerUtente
        {
            get => _messaggioPerUtente;
            set
            {
                if (_messaggioPerUtente == value)
                    return;
                _messaggioPerUtente = value;
                RaisePropertyChanged();
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                RaisePropertyChanged();
            }
        }

        public ICommand Tap { get; private set; }
        public abstract void ExeTap(ComandoViewModelBase comando);
    }
}
