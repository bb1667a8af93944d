using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Utente;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Gruppi
{
    /// <summary>
    ///     ViewModel di base per le ListPage dei Gruppi
    /// </summary>
    public abstract class ListGruppiViewModelBase : ViewModelBase
    {
        #region Private fields

        /// <summary>
        ///     Id della centrale cui cercare i gruppi
        /// </summary>
        protected readonly Guid _idCentrale;

        /// <summary>
        ///     Messaggio da mostrare all'utente nel caso la lista sia vuota
        /// </summary>
        private string _messaggioPerUtente;

        /// <summary>
        ///     Determina se è in fase di refresh
        /// </summary>
        private bool _isRefreshing;

        /// <summary>
        ///     Lista di gruppi
        /// </summary>
        private ObservableCollection<GruppoSensoriEsportato> _gruppi;

        /// <summary>
        ///     True se c'è un aggiornamento temporizzato in corso
        /// </summary>
        private bool _eseguendoAggiornamentoTemporizzato;

        #endregion

        #region Constructor

        /// <summary>
        ///     Logica di avvio
        /// </summary>
        /// <param name="idCentrale"></param>
        protected ListGruppiViewModelBase(Guid idCentrale)
        {
            // Shows the loading message until the first load sets the empty-list message.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Gruppi");
            _idCentrale = idCentrale;
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<GruppoSensoriEsportato>(ExeTap);
            // The load is started without awaiting it, so Gruppi stays null until the server
            // answers.
            LoadGruppi();
        }

        #endregion


        #region Proprietà pubbliche

        /// <summary>
        ///     Lista di gruppi
        /// </summary>
        public ObservableCollection<GruppoSensoriEsportato> Gruppi
        {
            get => _gruppi;
            set
            {
                if (_gruppi == value)
                    return;

                _gruppi = value;
                RaisePropertyChanged("Gruppi");
            }
        }

        /// <summary>
        ///     Messaggio di aggiornamento gruppi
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
        ///     Comando per il refresh: ricarica i gruppi
        /// </summary>
        public ICommand Refresh { get; private set; }

        /// <summary>
        ///     Logica del comando Refresh
        /// </summary>
        private async void ExeRefresh()
        {
            await LoadGruppi();
        }

        /// <summary>
        ///     Comando tap sulla lista: va agli eventuali sotto-gruppi o alla lista di sensori
        /// </summary>
        public ICommand Tap { get; private set; }

        /// <summary>
        ///     Logica del comando
        /// </summary>
        /// <param name="gruppo"></param>
        public abstract void ExeTap(GruppoSensoriEsportato gruppo);

        #endregion


        #region Metodi comuni

        /// <summary>
        ///     Carica i gruppi interpretando il ritorno del server (se è null mostra un alert)
        /// </summary>
        private async Task LoadGruppi()
        {
            IsRefreshing = true;
            var gruppi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetGruppiSensoriCentrale(_idCentrale);

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Gruppi");

            // The spinner is stopped before any alert, so the alert does not appear over an active
            // refresh.
            IsRefreshing = false;

            // On failure the previous Gruppi is kept, unlike the sensor list, which is cleared.
            if (gruppi == null)
                await ShowInternetAssente();
            else
            {
                Gruppi = new ObservableCollection<GruppoSensoriEsportato>(gruppi);
            }
        }

        #endregion

        #region Aggiornamento temporizzato

        /// <summary>
        ///     Metodo chiamato dalla MainPage viewmodel per aggiornare la ListView
        /// </summary>
        /// <returns></returns>
        public async Task AggiornaTemporizzato()
        {
            if (_eseguendoAggiornamentoTemporizzato)
            {
                DebugHelper.WriteLine("Aggiornamento temporizzato sensori gia in corso...");
                return;
            }
            try
            {
                _eseguendoAggiornamentoTemporizzato = true;
                var gruppi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetGruppiSensoriCentrale(_idCentrale);

                // An empty or null answer leaves the current list as it is.
                if (gruppi == null || !gruppi.Any() || Gruppi == null)
                    return;

                foreach (var gruppo in gruppi)
                {
                    // Only groups whose state changed are swapped in at the same index. Groups
                    // that are new or gone are ignored until the next full refresh.
                    var gruppoVecchio = Gruppi.SingleOrDefault(s => s.Id == gruppo.Id && s.Stato != gruppo.Stato);
                    if (gruppoVecchio != null)
                    {
                        var index = Gruppi.IndexOf(gruppoVecchio);
                        Gruppi.Remove(gruppoVecchio);
                        Gruppi.Insert(index, gruppo);
                    }
                }
            }
            finally
            {
                _eseguendoAggiornamentoTemporizzato = false;
            }
        }

        #endregion

        #region Metodi virtuali

        protected abstract Task ShowInternetAssente();

        #endregion
    }
}
