/*
 * Keeps the full list of interventions fetched from one of three online sources and publishes a
 * filtered copy in Interventi for a bound view. The constructor arguments choose the source: a
 * centrale id, else a client id, else the current user's own list, which depends on
 * VisualizzaChiusi. The constructor starts the first load without awaiting it. After each load,
 * and on every change of FiltroRicerca, the Filtra command rebuilds Interventi from the cached
 * _interventiTotali without a new request. Operators browsing their own list can toggle closed
 * interventions, which reloads, and can open their own calendar through NavigaPaginaCalendario.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Interfacce;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public abstract class ListInterventoViewModelBase : ViewModelBase
    {
        private ObservableCollection<InterventoEsportato> _interventi;
        /// <summary>
        /// Unfiltered result of the last load; null before the first load returns and after a load
        /// with no connection.
        /// </summary>
        private List<InterventoEsportato> _interventiTotali;
        private string _messaggioPerUtente;
        private string _filtroRicerca;
        private bool _isRefreshing;
        private bool _visualizzaChiusi;
        private Guid? _idCentrale;
        private Guid? _idCliente;
        private string _pageTitle;
        public bool HasIdCentrale;

        protected ListInterventoViewModelBase(Guid? idCentrale = null, Guid? idCliente = null)
        {
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Interventi");
            _idCentrale = idCentrale;
            _idCliente = idCliente;
            Tap = new RelayCommand<InterventoEsportato>(ExeTap);
            Refresh = new RelayCommand(ExeRefresh);
            Filtra = new RelayCommand<string>(ExeFiltra);
            HasIdCentrale = _idCentrale.HasValue;
            // The field already defaults to false, so this setter returns early and
            // VisualizzaChiusiChanged is not called from the constructor.
            VisualizzaChiusi = false;
            // Not awaited: the constructor returns before the data arrives, and Interventi stays
            // null until then.
            LoadInterventi();
        }

        private async Task LoadInterventi()
        {
            IsRefreshing = true;
            // A centrale id wins over a client id when both are given.
            if (_idCentrale.HasValue)
            {
                _interventiTotali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetInterventiCentrale(_idCentrale.Value);
            }
            else if(_idCliente.HasValue)
            {
                _interventiTotali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetInterventiClienti(_idCliente);
            }
            else
            {
                _interventiTotali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetInterventiCliente(VisualizzaChiusi, false);
            }
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Interventi");
            IsRefreshing = false;
            // Set even when the result is null, so Ricarica can retry after a connection failure.
            GiaCaricato = true;
            if (_interventiTotali == null)
            {
                await ShowInternetAssente();
            }
            else
            {
                // Reapplies the current search text through the command; with no text yet,
                // ExeFiltra shows the whole list.
                Filtra.Execute(_filtroRicerca);

            }
        }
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
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public bool VisualizzaChiusi
        {
            get { return _visualizzaChiusi; }
            set
            {
                if (_visualizzaChiusi == value)
                    return;
                _visualizzaChiusi = value;
                // The subclass hook runs before listeners are told of the new value.
                VisualizzaChiusiChanged();
                RaisePropertyChanged("VisualizzaChiusi");
            }
        }
        protected abstract void VisualizzaChiusiChanged();

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                // No equality check, so every assignment raises PageTitle.
                _pageTitle = value;
                RaisePropertyChanged("PageTitle");
            }
        }
        public string FiltroRicerca
        {
            get { return _filtroRicerca; }
            set
            {
                if (_filtroRicerca == value)
                    return;
                _filtroRicerca = value;
                RaisePropertyChanged("FiltroRicerca");
                // Filters the cached list at once, so typing never triggers a new request.
                Filtra.Execute(_filtroRicerca);

            }
        }

        public bool CanCambiaVisualizzaChiusiProp { get { return CanCambiaVisualizzaChiusi(); } }
        public ICommand Tap { get; private set; }
        public ICommand Refresh { get; private set; }
        private async void ExeRefresh()
        {
            await Ricarica();
        }

        public ICommand Filtra { get; private set; }
        /// <summary>
        /// Each space-separated word must match at least one field; repeated words are removed
        /// first. For "rossi 42", an item must contain "rossi" and also "42". The fields are
        /// lowercased, as the filter is. Nome has no null check.
        /// </summary>
        protected void ExeFiltra(string filtro)
        {
            // Before the first load has returned there is nothing to filter, and Interventi is
            // left as it is.
            if (_interventiTotali == null)
                return;

            if (string.IsNullOrEmpty(filtro))
            {
                //ripristina tutti gli interventi
                Interventi = new ObservableCollection<InterventoEsportato>(_interventiTotali);
            }
            else
            {
                // For a filter of only spaces the null-or-empty check above fails, trimming gives
                // an empty string, no tokens are found and the full list is copied.
                filtro = filtro.ToLower().Trim();
                List<InterventoEsportato> tempInterventi = new List<InterventoEsportato>(_interventiTotali);
                var tokens = filtro.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Any())
                {
                    tokens = tokens.Distinct().ToArray();
                    foreach (string tok in tokens)
                    {
                        // Each pass keeps only items that survived the previous pass, so tokens
                        // combine with AND. IdNumericoCliente is matched on its plain string form,
                        // so the token 42 also matches 1423.
                        tempInterventi = tempInterventi.Where(i => i.Nome.ToLower().Contains(tok) || (i.IdNumericoCliente?.ToString().Contains(tok) == true) ||
                                                              (i.Titolo?.ToLower().Contains(tok) == true)
                                                           || (i.CodiceIntervento?.ToLower().Contains(tok) == true)
                                                           || (i.Descrizione?.ToLower().Contains(tok) == true)).ToList();
                    }
                }
                Interventi = new ObservableCollection<InterventoEsportato>(tempInterventi);
            }
            // Clears the busy flag after every filtering that had data, including the one run at
            // the end of LoadInterventi.
            IsRefreshing = false;
        }
        public abstract void ExeTap(InterventoEsportato intervento);
        protected abstract Task ShowInternetAssente();

        /// <summary>
        /// A new RelayCommand is built on every read.
        /// </summary>
        public ICommand ApriCalendarioTecnico { get { return new RelayCommand(ExeApriCalendarioTecnico); } }
        /// <summary>
        /// Also rebuilt on each read, with CanCambiaVisualizzaChiusi as its guard;
        /// ExeCambiaVisualizzaChiusi raises this property so the view fetches a fresh command and
        /// re-evaluates the guard.
        /// </summary>
        public ICommand CambiaVisualizzazioneChiusiInCarico { get { return new RelayCommand(ExeCambiaVisualizzaChiusi, CanCambiaVisualizzaChiusi); } }

        private bool CanCambiaVisualizzaChiusi()
        {
            // True only for operators viewing their own list, not one scoped to a centrale or a
            // client.
            return CostantiApp.Utente.IsOperatore && !_idCentrale.HasValue && !_idCliente.HasValue;
        }

        private async void ExeCambiaVisualizzaChiusi()
        {
            // Toggling through the property calls VisualizzaChiusiChanged before the reload, which
            // then calls GetInterventiCliente with the new flag.
            VisualizzaChiusi = !VisualizzaChiusi;
            await LoadInterventi();
            RaisePropertyChanged(() => CanCambiaVisualizzaChiusiProp);
            RaisePropertyChanged(() => CambiaVisualizzazioneChiusiInCarico);
        }

        protected abstract Task NavigaPaginaCalendario(Centrali.Colleghi.CollegaViewModel collega);
        private void ExeApriCalendarioTecnico()
        {
            // The (Guid) cast throws when IdOperatore is null.
            Centrali.Colleghi.CollegaViewModel tecnico = new Centrali.Colleghi.CollegaViewModel(new CollegaEsportato
            {
                Username = CostantiApp.Utente.Username,
                Nome = CostantiApp.Utente.NomeCognome,
                Distanza = 0,
                UltimoAggiornamento = default(DateTime),
                NumeroTelefono = null,
                IdOperatore = (Guid)CostantiApp.Utente.IdOperatore,
                IsReperibile = CostantiApp.Utente.IsReperibile
            }, true);

            // Not awaited, so this handler returns before navigation finishes.
            NavigaPaginaCalendario(tecnico);



        }

        protected abstract void MostraMessaggio(string messaggio, string titolo);
    }

}
