/*
 * Loads and shows the outputs of one central, named by the id passed to the constructor. The
 * constructor starts the first load without waiting, and Refresh repeats it. AggiornaTemporizzato
 * fetches again but only swaps in outputs whose state changed, keeping each one in its place.
 * Tapping an output that has commands asks the subclass to build a command view model and go to
 * its page. The subclass also decides how a missing connection is reported.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using CyroLio.ViewModelsBase.Utente;

namespace CyroLio.ViewModelsBase.Centrali.Expand
{
    public abstract class ListUsciteViewModelBase : ViewModelBase
    {
        #region fields

        private string _messaggioPerUtente;
        private bool _isRefreshing;
        private ObservableCollection<UscitaEsportata> _uscite;
        protected readonly Guid _idCentrale;
        /// <summary>
        /// Set for the whole run of AggiornaTemporizzato, so a call that overlaps a running one
        /// returns at once instead of starting a second fetch. The finally block clears it even
        /// when the fetch or the merge throws.
        /// </summary>
        private bool _eseguendoAggiornamentoTemporizzato;
        #endregion

        protected abstract System.Threading.Tasks.Task ShowInternetAssente();
        protected abstract ComandoViewModelBase CreaComandoViewModel(UscitaEsportata uscita);

        protected abstract System.Threading.Tasks.Task VaiAPaginaComando(ComandoViewModelBase comando);

        #region ctor

        protected ListUsciteViewModelBase(Guid idCentrale)
        {
            // The updating text shows until the first load returns.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Uscite");
            _idCentrale = idCentrale;
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<UscitaEsportata>(ExeTap);
            LoadUscite();
        }

        async System.Threading.Tasks.Task LoadUscite()
        {
            IsRefreshing = true;
            var list = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetUsciteCentrale(_idCentrale);
            // Set before the null check, so it switches to the no-outputs text after both a failed
            // and a successful fetch.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Uscite");
            IsRefreshing = false;
            
            // A null list counts as a connection failure and keeps the previous Uscite. An empty
            // list still replaces it with an empty collection.
            if (list == null)
            {
                await ShowInternetAssente();
                return;
            }
            // A new collection replaces the old one, so the binding sees one property change
            // rather than a stream of item events.
            Uscite = new ObservableCollection<UscitaEsportata>(list);
        }

        #endregion

        #region properties
        public ObservableCollection<UscitaEsportata> Uscite
        {
            get { return _uscite; }
            set
            {
                if (_uscite == value)
                    return;
                _uscite = value;
                RaisePropertyChanged("Uscite");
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
                    return;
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
                    return;
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public UtenteViewModel UtenteLoggato
        {
            get { return CostantiApp.Utente; }
        }
        #endregion

        #region commands generali

        public ICommand Refresh { get; private set; }
        async void ExeRefresh()
        {
            await LoadUscite();
        }

        public async System.Threading.Tasks.Task AggiornaTemporizzato()
        {
            if (_eseguendoAggiornamentoTemporizzato)
            {
                DebugHelper.WriteLine("Aggiornamento temporizzato uscite gia in corso...");
                return;
            }
            try
            {
                _eseguendoAggiornamentoTemporizzato = true;
                var list = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetUsciteCentrale(_idCentrale);
                // No merge happens before the first load has filled Uscite, or when the fetch
                // failed or returned nothing. Outputs that are new or gone on the server are
                // neither added nor removed here; only changed states are swapped.
                if (list == null || !list.Any() || Uscite == null)
                    return;

                foreach (var uscita in list)
                {
                    // SingleOrDefault throws if two items share the same Id with a different
                    // state. Uscite is known to be loaded here.
                    var trovato = Uscite.SingleOrDefault(s => s.Id == uscita.Id && s.Stato != uscita.Stato);
                    if (trovato != null)
                    {
                        // Removing and reinserting at the same index replaces the item in place
                        // and keeps the order. For example, an output at index 3 whose Stato
                        // changed is removed, and the fresh copy is inserted back at index 3.
                        var index = Uscite.IndexOf(trovato);
                        Uscite.Remove(trovato);
                        Uscite.Insert(index, uscita);
                    }
                }
            }
            finally
            {
                _eseguendoAggiornamentoTemporizzato = false;
            }
        }

        #endregion

        #region commands override

        // override per cliccare bottone
        public ICommand Tap { get; protected set; }
        void ExeTap(UscitaEsportata uscita)
        {
            // ci sono comandi?
            if (uscita.Comandi == null || !uscita.Comandi.Any())
            {
                return;
            }
            try
            {
                // Only outputs with at least one command reach this point. Any exception thrown
                // while building the view model or during the synchronous start of navigation is
                // written to the debug log, and the tap is otherwise ignored.
                var comando = CreaComandoViewModel(uscita);
                VaiAPaginaComando(comando);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine(ex);
            }
        }
        #endregion
    }
}
