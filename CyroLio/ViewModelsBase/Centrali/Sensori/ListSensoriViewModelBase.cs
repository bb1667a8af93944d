using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Sensori
{
    /// <summary>
    ///     ViewModel di base per le ListPage dei Sensori
    /// </summary>
    public abstract class ListSensoriViewModelBase : ViewModelBase
    {

        #region Private fields

        /// <summary>
        ///     Id della centrale nel caso la ListView contenga i sensori generali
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
        ///     Lista di sensori da mostrare
        /// </summary>
        private ObservableCollection<SensoreEsportato> _sensori;

        /// <summary>
        ///     Gruppo di sensori nel caso la ListView contenga i sensori di un gruppo
        /// </summary>
        private readonly GruppoSensoriEsportato _gruppo;

        /// <summary>
        ///     True se c'è un aggiornamento temporizzato in corso
        /// </summary>
        private bool _eseguendoAggiornamentoTemporizzato;

        #endregion

        #region Constructor

        /// <summary>
        ///     Logica di avvio
        /// </summary>
        private ListSensoriViewModelBase()
        {
            // The list opens with the loading message, which is swapped for the empty-list message
            // only once a load has finished.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Sensori");
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<SensoreEsportato>(ExeTap);
        }

        /// <summary>
        ///     Carica la ListView contenente i sensori di un gruppo
        /// </summary>
        /// <param name="gruppo"></param>
        protected ListSensoriViewModelBase(GruppoSensoriEsportato gruppo) : this()
        {
            // A group page starts from the sensors already held by the group, so nothing is
            // fetched at construction.
            _gruppo = gruppo;
            // The returned task is not awaited, so the load keeps running after the constructor
            // returns.
            LoadSensori(false);
        }

        /// <summary>
        ///     Carica la ListView contenente i sensori generali di una centrale
        /// </summary>
        /// <param name="idCentrale">Id della centrale di cui scaricare i sensori</param>
        protected ListSensoriViewModelBase(Guid idCentrale) : this()
        {
            // For a whole panel the constructor always downloads the sensors, because no local
            // copy exists.
            _idCentrale = idCentrale;
            LoadSensori(true);
        }

        #endregion

        #region Proprietà pubbliche

        /// <summary>
        ///     Lista di sensori
        /// </summary>
        public ObservableCollection<SensoreEsportato> Sensori
        {
            get => _sensori;
            set
            {
                if (_sensori == value)
                    return;

                _sensori = value;
                RaisePropertyChanged("Sensori");
            }
        }

        /// <summary>
        ///     Messaggio di aggiornamento sensori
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

        #endregion

        #region Comandi pubblici

        /// <summary>
        ///     Comando per il refresh: ricarica i sensori
        /// </summary>
        public ICommand Refresh { get; private set; }

        /// <summary>
        ///     Logica del comando Refresh
        /// </summary>
        private async void ExeRefresh()
        {
            // Refresh takes the default path, so for a group it also fetches from the server
            // instead of reusing the group's local copy.
            await LoadSensori();
        }

        #region Aggiornamento temporizzato

        /// <summary>
        ///     Metodo chiamato dalla MainPage viewmodel per aggiornare la ListView
        /// </summary>
        /// <returns></returns>
        public async Task AggiornaTemporizzato()
        {
            // This guard lets timer ticks be dropped while an earlier update is still awaiting the
            // server, so two updates never run at once.
            if (_eseguendoAggiornamentoTemporizzato)
            {
                DebugHelper.WriteLine("Aggiornamento temporizzato sensori gia in corso...");
                return;
            }
            try
            {
                _eseguendoAggiornamentoTemporizzato = true;
                var sensori = new List<SensoreEsportato>();

                if (_gruppo == null)
                {
                    // Sensors are collected through the groups here, while the first load uses the
                    // whole-panel sensor call.
                    var gruppi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetGruppiSensoriCentrale(_idCentrale);
                    // A null result means no connection, and then nothing changes.
                    if (gruppi != null)
                        foreach (var sensore in gruppi
                            .SelectMany(g => g.Sensori)
                            .OrderBy(s => int.Parse(s.Numero, System.Globalization.NumberStyles.HexNumber)).ToList())
                            sensori.Add(sensore);
                }
                else
                {
                    // For a group, the list compared below is the one returned by the server, or
                    // the group's local sensors when the call returns nothing.
                    var nuoviSensori = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetSensoriGruppo(_gruppo.Id);
                    if (nuoviSensori != null)
                        sensori = nuoviSensori;
                    else
                        sensori = _gruppo.Sensori;
                }

                // Only sensors already in the list whose state changed are replaced, in place, so
                // their position is kept. New or removed sensors are not added or dropped.
                foreach (var sensore in sensori)
                {
                    // SingleOrDefault throws if two listed sensors share an Id and both differ in
                    // state.
                    var sensoreVecchio = Sensori.SingleOrDefault(s => s.Id == sensore.Id && s.Stato != sensore.Stato);
                    if (sensoreVecchio != null)
                    {
                        var index = Sensori.IndexOf(sensoreVecchio);
                        Sensori.Remove(sensoreVecchio);
                        Sensori.Insert(index, sensore);
                    }
                }
            }
            finally
            {
                // The flag is reset in finally so one failed call does not block every later
                // update.
                _eseguendoAggiornamentoTemporizzato = false;
            }
        }

        #endregion

        /// <summary>
        ///     Comando tap sulla lista: va alla pagina del comando del sensore cliccato
        /// </summary>
        public ICommand Tap { get; protected set; }

        /// <summary>
        ///     Logica del comando Tap
        /// </summary>
        /// <param name="sensore"></param>
        private void ExeTap(SensoreEsportato sensore)
        {
            // Sensors with no commands have no command page, so the tap does nothing.
            if (sensore.Comandi == null || !sensore.Comandi.Any())
                return;

            try
            {
                var comando = CreaComandoViewModel(sensore);
                // The returned task is not awaited, so only failures thrown before its first await
                // reach the catch below.
                VaiAPaginaComando(comando);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine(ex);
            }
        }

        protected abstract ComandoViewModelBase CreaComandoViewModel(SensoreEsportato sensore);
        protected abstract Task VaiAPaginaComando(ComandoViewModelBase comando);

        #endregion

        #region Metodi comuni

        /// <summary>
        ///     Carica i sensori (nel caso del gruppo vengono ricaricati dal server dopo l'invio di un gruppo), interpretando il ritorno del server
        ///     per il messaggio di aggiornamento o in caso non ci sia connessione mostra un alert per ricaricare
        /// </summary>
        /// <param name="scarica"></param>
        private async Task LoadSensori(bool scarica = true)
        {
            // IsRefreshing is cleared on every path below, including the path that shows the
            // no-connection alert.
            IsRefreshing = true;

            var sensori = new List<SensoreEsportato>();

            //Caso dei sensori generali
            if (_gruppo == null)
            {
                var s = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetSensoriCentrale(_idCentrale);

                IsRefreshing = false;

                // A null result is taken to mean no connection. An empty list is a valid result
                // and shows the empty-list message.
                if (s == null)
                    await ShowInternetAssente();
                else
                    foreach (var sensore in s)
                        sensori.Add(sensore);
            }
            //Caso dei sensori di un gruppo
            else
            {
                if (scarica)
                {
                    var s = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetSensoriGruppo(_gruppo.Id);

                    IsRefreshing = false;

                    if (s == null)
                        await ShowInternetAssente();
                    else
                        sensori = s;
                }
                else
                {
                    sensori = _gruppo.Sensori;
                }
                IsRefreshing = false;
            }

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Sensori");
            // The collection is always replaced, so after a failed load the list shows empty.
            Sensori = new ObservableCollection<SensoreEsportato>(sensori);
        }

        #endregion


        protected abstract Task ShowInternetAssente();
    }
}
