using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Expand
{
    /// <summary>
    ///     ViewModel di base di ListTelecamerePage
    /// </summary>
    public abstract class ListTelecamereVIewModelBase : ViewModelBase
    {
        #region Private fields

        /// <summary>
        ///     Id della centrale della quale carica le telecamere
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
        ///     Lista di telecamere della centrale
        /// </summary>
        private ObservableCollection<TelecameraEsportata> _telecamere;

        #endregion

        #region Constructor

        /// <summary>
        ///     Logica di avvio: carica le telecamere
        /// </summary>
        /// <param name="idCentrale">Centrale di cui scaricare le telecamere</param>
        protected ListTelecamereVIewModelBase(Guid idCentrale)
        {
            // The loading message shows until LoadTelecamere sets the empty-list message.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Telecamere");
            _idCentrale = idCentrale;
            Refresh = new RelayCommand(ExeRefresh);
            // The load is started without awaiting it, so Telecamere is null until the server
            // answers.
            LoadTelecamere();
        }

        #endregion

        #region Proprietà pubbliche

        /// <summary>
        ///     Lista di telecamere della centrale
        /// </summary>
        public ObservableCollection<TelecameraEsportata> Telecamere
        {
            get => _telecamere;
            set
            {
                if (_telecamere == value)
                    return;

                _telecamere = value;
                RaisePropertyChanged("Telecamere");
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
        public CyroLio.ViewModelsBase.Utente.UtenteViewModel UtenteLoggato => CostantiApp.Utente;

        #endregion
        #region Comandi pubblici

        /// <summary>
        ///     Comando per il refresh: ricarica le telecamere 
        /// </summary>
        public ICommand Refresh { get; private set; }

        /// <summary>
        ///     Logica del comando Refresh
        /// </summary>
        private async void ExeRefresh()
        {
            await LoadTelecamere();
        }

        #endregion
        #region Metodi comuni
        /// <summary>
        ///     Carica le telecamere interpretando il ritorno del server (se è null mostra un alert) e aggiorna lo stato di ogni telecamera
        /// </summary>
        private async Task LoadTelecamere()
        {
            IsRefreshing = true;
            var t = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetTelecamereCentrale(_idCentrale);

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Telecamere");

            // The spinner is stopped on both outcomes before any alert is awaited.
            IsRefreshing = false;

            // A null result means no connection and keeps the old list. An empty result replaces
            // it with an empty list.
            if (t == null)
                await ShowInternetAssente();
            else
                Telecamere = new ObservableCollection<TelecameraEsportata>(t);
        }
        #endregion

        protected abstract Task ShowInternetAssente();
    }
}
