using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Utente;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Expand
{
    /// <summary>
    ///     ViewModel di base di ListScadenzePage
    /// </summary>
    public abstract class ListScadenzeViewModelBase : ViewModelBase
    {
        #region Private fields

        /// <summary>
        ///     Id della centrale della quale carica le scadenze
        /// </summary>
        private readonly Guid _idCentrale;

        /// <summary>
        ///     Messaggio da mostrare all'utente nel caso la lista sia vuota
        /// </summary>
        private string _messaggioPerUtente;

        /// <summary>
        ///     Determina se è in fase di refresh
        /// </summary>
        private bool _isRefreshing;

        /// <summary>
        ///     Lista di scadenze della centrale
        /// </summary>
        private ObservableCollection<ScadenzaCentraleEsportata> _scadenze;

        #endregion

        #region Constructor

        /// <summary>
        ///     Logica di avvio: carica le scadenze
        /// </summary>
        /// <param name="idCentrale">Centrale di cui scaricare le scadenze</param>
        protected ListScadenzeViewModelBase(Guid idCentrale)
        {
            // The loading message shows until the first Load finishes.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Scadenze");
            _idCentrale = idCentrale;
            Refresh = new RelayCommand(ExeRefresh);
            // The load is not awaited, so Scadenze is null until it completes.
            Load();
        }

        #endregion

        #region Proprietà pubbliche

        /// <summary>
        ///     Lista di scadenze della centrale
        /// </summary>
        public ObservableCollection<ScadenzaCentraleEsportata> Scadenze
        {
            get => _scadenze;
            set
            {
                if (_scadenze == value)
                    return;

                _scadenze = value;
                RaisePropertyChanged("Scadenze");
            }
        }

        /// <summary>
        ///     Messaggio di aggiornamento
        /// </summary>
        public string MessaggioPerUtente
        {
            get => _messaggioPerUtente;
            set
            {
                if (_messaggioPerUtente == value)
                    return;

                _messaggioPerUtente = value;
                RaisePropertyChanged("MessaggioPerUtente");
            }
        }

        /// <summary>
        ///     Proprietà che gestisce se è in corso il refresh
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        ///     Riferimento all'utente loggato to use in the XAML files
        /// </summary>
        public UtenteViewModel UtenteLoggato => CostantiApp.Utente;

        #endregion

        #region Comandi pubblici

        /// <summary>
        ///     Comando per il refresh: ricarica le scadenze
        /// </summary>
        public ICommand Refresh { get; private set; }

        /// <summary>
        ///     Logica del comando Refresh
        /// </summary>
        private async void ExeRefresh()
        {
            await Load();
        }

        #endregion

        #region Metodi comuni

        /// <summary>
        ///     Carica le scadenze interpretando il ritorno del server (se è null mostra un alert)
        /// </summary>
        private async Task Load()
        {
            IsRefreshing = true;
            var s = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetScadenze(_idCentrale);

            // The empty-list message is set before the result is checked, so it is ready once the
            // spinner stops.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Scadenze");

            IsRefreshing = false;

            // A null result means no connection. The previous list is kept and an alert is shown.
            if (s == null)
                await ShowInternetAssente();
            else
                Scadenze = new ObservableCollection<ScadenzaCentraleEsportata>(s);
        }

        protected abstract Task ShowInternetAssente();

        #endregion
    }
}
