/*
 * Keeps the event history of one central unit as a filtered, newest-first collection for binding.
 * LoadEventi and the timed AggiornaTemporizzato fetch events from a start time, drop those whose
 * IdStoricoEvento is already shown and merge the rest with the current list. LoadEventiVecchi
 * merges older events. ExeVaiData replaces the list with the period from a chosen day and sets
 * FuoriData; while it is set, timed updates are skipped and Refresh and Up reload from Partenza.
 * Every list passes through Filtra, which sorts by Data and hides the kinds of event the user's
 * settings filter out.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Eventi
{
    public abstract class ListEventiViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Start time for a full load, and the fixed second bound that LoadEventiData passes with
        /// the chosen day.
        /// </summary>
        private static readonly DateTime Partenza = new DateTime(2000, 1, 1);
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        private bool _loading;
        private ObservableCollection<StoricoEventoEsportato> _eventi;
        private readonly Guid _idCentrale;
        private bool _eseguendoAggiornamentoTemporizzato;

        protected abstract Task ShowInternetAssente();
        /// <summary>
        /// Supplies the empty collection that Filtra fills, so the subclass chooses the concrete
        /// collection.
        /// </summary>
        protected abstract ObservableCollection<StoricoEventoEsportato> GeneraObservableCollection();
        protected abstract void ScrollAlPrimoEvento();
        public abstract void ExeTap(StoricoEventoEsportato storico);

        protected ListEventiViewModelBase(Guid idCentrale, bool puoAprireTicket)
        {
            _idCentrale = idCentrale;
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Eventi");
            PuoAprireTicket = puoAprireTicket;
            Refresh = new RelayCommand(ExeRefresh);
            Up = new RelayCommand(ExeUp);
            VaiData = new RelayCommand<DateTime>(ExeVaiData);
            Tap = new RelayCommand<StoricoEventoEsportato>(ExeTap);
            // A Guid.Empty central gets rows 95 high instead of 85.
            RowHeight = idCentrale == Guid.Empty ? 95 : 85;
            // Started without being awaited: a full load from Partenza that shows the refresh
            // indicators.
            LoadEventi(Partenza, true);
        }

        /// <summary>
        /// With mostraRefreshing false, IsRefreshing and Loading are left untouched, so a caller
        /// can load silently.
        /// </summary>
        public async Task LoadEventi(DateTime da, bool mostraRefreshing)
        {
            if (mostraRefreshing)
                IsRefreshing = Loading = true;
            var eventi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryStorici.GetEventiCentrale(_idCentrale, da);
            // Set after every fetch, so an empty result shows the no-events text.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Eventi");
            if (mostraRefreshing)
                IsRefreshing = Loading = false;
            if (eventi == null)
            {
                await ShowInternetAssente();
            }
            else
            {
                DebugHelper.WriteLine($"Ho trovato {eventi.Count} nuovi eventi");
                // pool is the same list as eventi, so VerificaEsistenza's removals and the
                // AddRange both change the fetched list itself. Example: fetched ids 5, 4 and
                // shown 4, 3 give 5, 4, 3, keeping the already shown copy of 4; Filtra then sorts
                // the result by Data.
                var pool = eventi;
                if (Eventi != null)
                {
                    VerificaEsistenza(Eventi, eventi);
                    pool.AddRange(Eventi);
                }
                Eventi = Filtra(pool);
            }
        }

        /// <summary>
        /// Removes from the second list, in place, every item whose IdStoricoEvento already appears
        /// in the first. The loop walks a ToList copy because removing from the list being
        /// enumerated would throw.
        /// </summary>
        private static void VerificaEsistenza(ObservableCollection<StoricoEventoEsportato> eventi, List<StoricoEventoEsportato> storicoEventoEsportatos)
        {
            foreach (var storicoEventoEsportato in storicoEventoEsportatos.ToList())
            {
                if (eventi.Any(e => e.IdStoricoEvento == storicoEventoEsportato.IdStoricoEvento))
                {
                    storicoEventoEsportatos.Remove(storicoEventoEsportato);
                    DebugHelper.WriteLine("Rimuovo un evento");
                }
            }
        }

        /// <summary>
        /// Returns true when the fetch fails or when at least one returned event survives Filtra.
        /// It returns false only when nothing came back or everything returned was filtered out.
        /// </summary>
        public async Task<bool> LoadEventiVecchi(DateTime data)
        {
            IsRefreshing = true;
            var eventi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryStorici.GetEventiVecchiCentrale(_idCentrale, data);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Eventi");
            if (eventi == null)
            {
                await ShowInternetAssente();
                IsRefreshing = false;
                return true;
            }
            // Filtering the fetched events first means only visible events count toward the true
            // result.
            var eventiDaAggiungere = Filtra(eventi).ToList();
            if (eventiDaAggiungere.Any())
            {
                // The shown events are appended and Filtra sorts the combined list by Data again.
                eventiDaAggiungere.AddRange(Eventi);
                Eventi = Filtra(eventiDaAggiungere);
                IsRefreshing = false;
                return true;
            }

            IsRefreshing = false;
            return false;
        }

        /// <summary>
        /// Replaces the list outright with the events between data and Partenza. It clears
        /// IsRefreshing at the end but never sets it.
        /// </summary>
        private async Task LoadEventiData(DateTime data)
        {
            var eventi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryStorici.GetEventiCentralePeriodo(_idCentrale, data, Partenza);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Eventi");
            if (eventi == null)
                await ShowInternetAssente();
            else
                Eventi = Filtra(eventi);
            IsRefreshing = false;
        }

        /// <summary>
        /// Sorts newest first, then adds each event to a fresh collection unless its kind is
        /// filtered out. Allarme, AllarmeRapina and Manomissione follow AllarmiFiltrati;
        /// Inserimento and Disinserimento follow InserimentiFiltrati; Ripristino and TestPeriodico
        /// follow their own flags; any other EnumEvento is always kept.
        /// </summary>
        private ObservableCollection<StoricoEventoEsportato> Filtra(List<StoricoEventoEsportato> eventi)
        {
            var lista = eventi.OrderByDescending(e => e.Data).ToList();
            var pool = GeneraObservableCollection();
            foreach (var storico in lista)
            {
                // Read for every event; when GetImpostazioni returns null, a new
                // ImpostazioniUtente supplies the default flags.
                ImpostazioniUtente impostazioni = CostantiApp.Utente.GetImpostazioni() ?? new ImpostazioniUtente();
                switch ((TipoAllarmeEvento) storico.EnumEvento)
                {
                    case TipoAllarmeEvento.Allarme:
                        if (!impostazioni.AllarmiFiltrati)
                            pool.Add(storico);
                        break;
                    case TipoAllarmeEvento.AllarmeRapina:
                        if (!impostazioni.AllarmiFiltrati)
                            pool.Add(storico);
                        break;
                    case TipoAllarmeEvento.Ripristino:
                        if (!impostazioni.RipristiniFiltrati)
                            pool.Add(storico);
                        break;
                    case TipoAllarmeEvento.Inserimento:
                        if (!impostazioni.InserimentiFiltrati)
                            pool.Add(storico);
                        break;
                    case TipoAllarmeEvento.Disinserimento:
                        if (!impostazioni.InserimentiFiltrati)
                            pool.Add(storico);
                        break;
                    case TipoAllarmeEvento.Manomissione:
                        if (!impostazioni.AllarmiFiltrati)
                            pool.Add(storico);
                        break;
                    case TipoAllarmeEvento.TestPeriodico:
                        if (!impostazioni.TestPeriodiciFiltrati)
                            pool.Add(storico);
                        break;
                    default:
                        pool.Add(storico);
                        break;
                }
            }

            return pool;
        }
        
        public bool PuoAprireTicket { get; }
        
        public int RowHeight { get; }

        public ObservableCollection<StoricoEventoEsportato> Eventi
        {
            get => _eventi;
            set
            {
                if (_eventi == value)
                    return;
                _eventi = value;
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
        /// True while a day other than today is shown, as set by ExeVaiData; ExeUp and ExeVaiData
        /// for today clear it.
        /// </summary>
        public bool FuoriData { get; private set; }

        /// <summary>
        /// Set to the local time as HH:mm:ss, and only when a timed update adds events.
        /// </summary>
        public string StringUltimoAggiornamento { get; protected set; }

        /// <summary>
        /// Periodic poll for events newer than the first shown, or since Partenza when none is shown;
        /// a flag skips overlapping calls, and the finally block always clears it, early returns
        /// included.
        /// </summary>
        public async Task AggiornaTemporizzato()
        {
            if (_eseguendoAggiornamentoTemporizzato)
            {
                DebugHelper.WriteLine("Aggiornamento temporizzato evento gia in corso...");
                return;
            }
            try
            {
                _eseguendoAggiornamentoTemporizzato = true;
                DateTime partenza = Partenza;
                if (Eventi == null)
                    return;
                if (FuoriData)
                {
                    DebugHelper.WriteLine("SONO FUORI DATA");
                    return;
                }

                // Filtra sorts descending, so First is the newest shown event and the poll asks
                // only from its time on.
                if (Eventi.Any())
                    partenza = Eventi.First().Data;
                var inizio = DateTime.Now;
                var eventi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryStorici.GetEventiCentrale(_idCentrale, partenza);
                // Either null leaves the list as it is; the finally block still clears the flag.
                if (eventi == null || Eventi == null)
                    return;
                VerificaEsistenza(Eventi, eventi);
                var tempo = DateTime.Now - inizio;
                DebugHelper.WriteLine($"Ho trovato {eventi.Count} nuovi eventi ({tempo.TotalSeconds:0.00} sec)");
                if (eventi.Any())
                {
                    var lista = eventi;
                    // Same merge as in LoadEventi: new events first, then the shown ones,
                    // re-sorted by Filtra.
                    lista.AddRange(Eventi);
                    Eventi = Filtra(lista);
                    StringUltimoAggiornamento = DateTime.Now.ToString("HH:mm:ss");
                }
            }
            finally
            {
                _eseguendoAggiornamentoTemporizzato = false;
            }
        }

        public ICommand Refresh { get; private set; }
        
        /// <summary>
        /// Outside a past-day view, reloads from the newest shown event, or from Partenza when the
        /// list is empty or null, with the refresh indicators. Inside a past-day view, it hands
        /// over to ExeUp.
        /// </summary>
        private async void ExeRefresh()
        {
            if (FuoriData)
            {
                ExeUp();
                return;
            }

            DateTime partenza = Partenza;
            if (Eventi != null && Eventi.Any())
                partenza = Eventi.First().Data;
            await LoadEventi(partenza, true);
        }

        public ICommand Up { get; private set; }
        
        /// <summary>
        /// After a past-day view, reloads from Partenza before clearing FuoriData; in either case
        /// the subclass then scrolls to the first event.
        /// </summary>
        private async void ExeUp()
        {
            if (FuoriData)
            {
                await LoadEventi(Partenza, true);
                FuoriData = false;
            }
            ScrollAlPrimoEvento();
        }

        public ICommand VaiData { get; private set; }
        
        private async void ExeVaiData(DateTime data)
        {
            // Only calendar dates are compared, so picking any time today returns to the live
            // list.
            if (data.Date == DateTime.Now.Date)
            {
                await LoadEventi(Partenza, true);
                FuoriData = false;
            }
            else
            {
                await LoadEventiData(data);
                // Set only after the past-day load finishes.
                FuoriData = true;
            }
        }

        public ICommand Tap { get; private set; }
    }
}
