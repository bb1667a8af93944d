/*
 * Collects the contents of an intervention report and sends it to the server. The report covers
 * the articles used, the technicians and their hours, the Manutenzioni entries, the causes, the
 * start and end times, the signatures and the customer emails. The constructor fills the pick
 * lists and default times, then starts Download without awaiting it. Download loads articles,
 * technicians, Manutenzioni, causes, suggested emails and server-computed hours, one after
 * another. The search text narrows a static master article list into the shown Articoli
 * collection. The compile commands check notes, signatures and emails, and fetch travel distance;
 * ExeCompilaTask then builds the report, submits it, and closes the intervention when the server
 * answers "OK".
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Interfacce;

using ModelProject;
using ModelProject.Bidirezionalita;

using JalleNix;

using CyroLio.Helpers;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

using TicketEnumerazioni;

namespace CyroLio.ViewModelsBase.Intereventi
{
    /// <summary>
    /// Subclasses supply navigation (Indietro, GoToRoot), the dialogs (MostraMessaggio,
    /// ChiediConferma, ShowInternetAssente), the signature pages, the per-step Core actions and the
    /// real start and end times; this base class keeps the shared state and runs the checks and
    /// server calls around those hooks.
    /// </summary>
    public abstract class ScegliArticoliViewModelBase : ViewModelBase
    {
        protected abstract void Indietro();
        protected abstract void GoToRoot();
        protected abstract Task ShowInternetAssente();
        protected abstract void ExeMaterialiScelti();
        protected abstract void ExeTecniciScelti();
        protected abstract void ExeVerificheScelte();
        protected abstract void ExeCausaliScelte();
        protected abstract void ExeCompila1DoneCore();
        protected abstract void ExeCompila2DoneCore();
        protected abstract Task MostraMessaggio(string titolo, string messaggio);
        protected abstract Task<bool> ChiediConferma(string titolo, string messaggio, string textOk = null, string textNo = null);
        /// <summary>
        /// GetInizio and GetFine, not DataInizio and DataFine, give the times that validation,
        /// CalcolaDurata and the sent report use.
        /// </summary>
        protected abstract DateTime GetInizio();
        protected abstract DateTime GetFine();
        protected abstract void ExeApriFirmaCliente();
        protected abstract void ExeApriFirmaTecnico();
        protected abstract void ExeConfermaFirma();
        protected abstract void ExeAggiungiArticoloCustom();
        protected abstract void RefreshFirme();
        /// <summary>
        /// Switches on the signature checks in both ExeCompila2DoneAsync and ExeCompilaTask.
        /// </summary>
        protected abstract bool IsFirmeObbligatorie { get; }

        private bool _isRefreshing;
        private string _messaggioPerUtente;
        private bool _loading;

        /// <summary>
        /// The intervention being reported on; its Id keys every server call, and it is closed
        /// locally after a successful send.
        /// </summary>
        private readonly InterventoViewModelBase _intervento;

        /// <summary>
        /// Static, so every instance shares it and each Download replaces it; it holds the full
        /// article list while Articoli holds only the filtered view, and the send reads quantities
        /// from here so articles hidden by the search still count.
        /// </summary>
        private static List<ArticoloViewModel> _articoliTotali;
        private ObservableCollection<ArticoloViewModel> _articoli;
        private ObservableCollection<TecnicoViewModel> _tecnici;
        private ObservableCollection<TecnicoViewModel> _tecniciOreSelezionati;
        private ObservableCollection<ManutenzioneViewModel> _manutenzioni;
        private ObservableCollection<CausaleInterventoViewModel> _causali;

        private bool _specificaInizio;
        private bool _inviaMailCliente;

        public string FiltroRicerca
        {
            get => _filtroRicerca;
            set
            {
                if (_filtroRicerca == value)
                {
                    return;
                }
                _filtroRicerca = value;
                RaisePropertyChanged(nameof(FiltroRicerca));
                // Re-filtering runs on every change of the text; setting it to null or empty
                // restores the full list.
                Filtra.Execute(_filtroRicerca);
            }
        }
        private string _filtroRicerca;
        public string MessaggioPerUtente
        {
            get => _messaggioPerUtente;
            set
            {
                if (_messaggioPerUtente == value)
                {
                    return;
                }
                _messaggioPerUtente = value;
                RaisePropertyChanged(nameof(MessaggioPerUtente));
            }
        }
        /// <summary>
        /// Empty-state texts are read from the resources on every get, so they follow the current
        /// UI culture at binding time.
        /// </summary>
        public string NoArticoli => CostantiApp.ResourceManager.GetString("No_Articoli");
        public string NoTecnici => CostantiApp.ResourceManager.GetString("No_Tecnici");
        public string NoVerifiche => CostantiApp.ResourceManager.GetString("No_Verifiche");
        public string NoCausali => CostantiApp.ResourceManager.GetString("No_CausaliIntervento");
        /// <summary>
        /// Loading covers only the final send in ExeCompilaTask, while IsRefreshing covers
        /// Download; both notify only on a real change.
        /// </summary>
        public bool Loading
        {
            set
            {
                if (_loading == value)
                {
                    return;
                }
                _loading = value;
                RaisePropertyChanged(nameof(Loading));
            }
            get => _loading;
        }
        public bool IsRefreshing
        {
            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
            get => _isRefreshing;
        }
        public ObservableCollection<ArticoloViewModel> Articoli
        {
            get => _articoli;
            set
            {
                if (_articoli == value)
                {
                    return;
                }
                _articoli = value;
                // Each collection assigned here gets the ArticoliAggiunti handler, so items added
                // to whichever list is currently shown are copied into the master list.
                _articoli.CollectionChanged += ArticoliAggiunti;
                RaisePropertyChanged(nameof(Articoli));
            }
        }
        // An article added to the shown list (a custom one) joins every article, so later searches keep it.
        private void ArticoliAggiunti(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is forwarded; the Clear in Download raises Reset, and removals are ignored,
            // so neither shrinks the master list.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Inserted at the front, so an empty filter lists new custom articles first.
                _articoliTotali.InsertRange(0, e.NewItems.Cast<ArticoloViewModel>());
            }
        }
        public string ArticoliSelezionatiString
        {
            get
            {
                // Aggregate without a seed throws on an empty sequence, so the Any check returns
                // null first; the same guard precedes every Aggregate in the summary properties
                // below.
                if (_articoliTotali == null || !_articoliTotali.Any(a => a.Quantita > 0 && a.IsSelezionato))
                {
                    return null;
                }
                // Example: selected articles Valvola with Quantita 2 and Cavo with Quantita 1 give
                // "1 x Cavo" and then "2 x Valvola" on separate lines, sorted by name.
                return _articoliTotali.Where(a => a.Quantita > 0 && a.IsSelezionato).OrderBy(a => a.Nome).Select(a => $"{a.Quantita} x {a.Nome}").Aggregate((a1, a2) => a1 + Environment.NewLine + a2);
            }
        }
        public ObservableCollection<TecnicoViewModel> Tecnici
        {
            get => _tecnici;
            set
            {
                if (_tecnici == value)
                {
                    return;
                }
                _tecnici = value;
                RaisePropertyChanged(nameof(Tecnici));
            }
        }
        public ObservableCollection<TecnicoViewModel> TecniciOreSelezionati
        {
            get => _tecniciOreSelezionati;
            set
            {
                if (_tecniciOreSelezionati == value)
                {
                    return;
                }
                _tecniciOreSelezionati = value;
                RaisePropertyChanged(nameof(TecniciOreSelezionati));
            }
        }
        public string OreTecniciString
        {
            get
            {
                if (TecniciOreSelezionati == null || !TecniciOreSelezionati.Any())
                {
                    return null;
                }
                // Example: a technician named N with OraSelezionata "1.5" appears as "N (1.5h)";
                // lines are sorted by name.
                return TecniciOreSelezionati.OrderBy(t => t.Nome).Select(t => $"{t.Nome} ({t.OraSelezionata}h)").Aggregate((t1, t2) => t1 + Environment.NewLine + t2);
            }
        }
        public ObservableCollection<ManutenzioneViewModel> Manutenzioni
        {
            get => _manutenzioni;
            set
            {
                if (_manutenzioni == value)
                {
                    return;
                }
                _manutenzioni = value;
                RaisePropertyChanged(nameof(Manutenzioni));
            }
        }
        public string ManutenzioniSelezionateString
        {
            get
            {
                if (Manutenzioni == null || !Manutenzioni.Any(a => a.IsSelezionato))
                {
                    return null;
                }
                // Only selected entries, sorted by Descrizione, one per line; null when none is
                // selected.
                return Manutenzioni.OrderBy(m => m.Descrizione).Where(m => m.IsSelezionato).Select(m => m.Descrizione).Aggregate((m1, m2) => m1 + Environment.NewLine + m2);
            }
        }
        public ObservableCollection<CausaleInterventoViewModel> Causali
        {
            get => _causali;
            set
            {
                if (_causali == value)
                {
                    return;
                }
                _causali = value;
                RaisePropertyChanged(nameof(Causali));
            }
        }
        public string CausaliSelezionateString
        {
            get
            {
                if (Causali == null || !Causali.Any(a => a.IsSelezionato))
                {
                    return null;
                }
                // Only selected causes, sorted by Nome, one per line; null when none is selected.
                return Causali.OrderBy(m => m.Nome).Where(m => m.IsSelezionato).Select(m => m.Nome).Aggregate((m1, m2) => m1 + Environment.NewLine + m2);
            }
        }
        /// <summary>
        /// Download sets EmailSuggerite from the server's suggestions for this intervention, or to
        /// an empty list, and resets EmailSuggeriteFiltrate to an empty collection.
        /// </summary>
        public List<string> EmailSuggerite { get; set; }
        private ObservableCollection<String> _emailSuggeriteFiltrate;
        public ObservableCollection<String> EmailSuggeriteFiltrate
        {
            get => _emailSuggeriteFiltrate;
            set
            {
                if (_emailSuggeriteFiltrate == value)
                {
                    return;
                }
                _emailSuggeriteFiltrate = value;
                RaisePropertyChanged(nameof(EmailSuggeriteFiltrate));
            }
        }
        private ObservableCollection<String> _emailSelezionate;
        public ObservableCollection<String> EmailSelezionate
        {
            get => _emailSelezionate;
            set
            {
                if (_emailSelezionate == value)
                {
                    return;
                }
                _emailSelezionate = value;
                RaisePropertyChanged(nameof(EmailSelezionate));
            }
        }
        public string EmailSelezionateString
        {
            get
            {
                // Returns null while mail sending is off, even if addresses are still selected, so
                // the summary hides them.
                if (!InviaMailCliente || EmailSelezionate == null || !EmailSelezionate.Any())
                {
                    return null;
                }
                return EmailSelezionate.Aggregate((e1, e2) => e1 + Environment.NewLine + e2);
            }
        }

        private DateTime _dataInizio;
        private DateTime _dataFine;

        public DateTime DataInizio
        {
            get => _dataInizio;
            set
            {
                if (_dataInizio == value)
                {
                    return;
                }
                _dataInizio = value;
                CalcolaDurata();
                // Notifies DataInizioCompleta rather than DataInizio, because the displayed value
                // is the subclass's GetInizio; CalcolaDurata first refreshes the hours when an
                // explicit start is in use.
                RaisePropertyChanged(() => DataInizioCompleta);
            }
        }

        /// <summary>
        /// Computed by the subclass on every read.
        /// </summary>
        public DateTime DataInizioCompleta => GetInizio();
        public DateTime DataFine
        {
            get => _dataFine;
            set
            {
                if (_dataFine == value)
                {
                    return;
                }
                _dataFine = value;
                CalcolaDurata();
                RaisePropertyChanged(() => DataFineCompleta);
            }
        }

        public DateTime DataFineCompleta => GetFine();

        public List<EnumViewModel<StatoImpiantoIntervento>> Stati { get; }
        public EnumViewModel<StatoImpiantoIntervento> StatoSelezionato { get; set; }

        public List<EnumViewModel<TipoMetodologiaSvolgimento>> TipiMetodologiaSvolgimento { get; }
        public EnumViewModel<TipoMetodologiaSvolgimento> TipoMetodologiaSvolgimentoSelezionato { get; set; }

        public List<EnumViewModel<CalcolaDistanza>> Distanze { get; set; }

        private EnumViewModel<CalcolaDistanza> _distanzaSelezionata;

        public EnumViewModel<CalcolaDistanza> DistanzaSelezionata
        {
            get => _distanzaSelezionata;
            set
            {
                if (_distanzaSelezionata == value)
                {
                    return;
                }
                _distanzaSelezionata = value;
                // Raises no change for DistanzaSelezionata itself; it only refreshes whether the
                // ignore-office option is visible, and since that reads DistanzaSelezionata.Id,
                // the value must not be set to null.
                CheckVisibileIgnoraSedeTecnico();
            }
        }

        /// <summary>
        /// With no selection the text of (CalcolaDistanza)0 is shown; otherwise the helper maps the
        /// chosen option to the value really used, given the user's HaSedeLocalizzata and whether
        /// ignoring the office is in effect.
        /// </summary>
        public string DistanzaSelezionataPerRiepilogo => StringGetter.GetString(DistanzaSelezionata == null
            ? (CalcolaDistanza)0
            : EnumCalcolaDistanzaHelper.ToValoreReale(DistanzaSelezionata.Id, CostantiApp.Utente.HaSedeLocalizzata, VisibileIgnoraSedeTecnico && IgnoraSedeTecnico));

        private void CheckVisibileIgnoraSedeTecnico()
        {
            // The option is offered only when the helper says the chosen distance type allows
            // ignoring the operator's office and the logged-in user has a localized office.
            bool visibile = EnumCalcolaDistanzaHelper.IgnoraSedeOperatore(DistanzaSelezionata.Id) && CostantiApp.Utente.HaSedeLocalizzata;
            // Notifies only on a real change, since VisibileIgnoraSedeTecnico is a plain
            // auto-property.
            if (VisibileIgnoraSedeTecnico == visibile)
            {
                return;
            }
            VisibileIgnoraSedeTecnico = visibile;
            RaisePropertyChanged(() => VisibileIgnoraSedeTecnico);
        }

        /// <summary>
        /// IgnoraSedeTecnico takes effect only while VisibileIgnoraSedeTecnico is true; every use
        /// ANDs the two, so a tick left on a hidden option is ignored.
        /// </summary>
        public bool IgnoraSedeTecnico { get; set; }
        public bool VisibileIgnoraSedeTecnico { get; set; }

        /// <summary>
        /// Ore holds the selectable durations as invariant-culture strings; ExeCompilaTask parses
        /// OraSelezionata back with float.Parse.
        /// </summary>
        public List<string> Ore { get; set; }

        private string _oraSelezionata;
        public string OraSelezionata
        {
            get => _oraSelezionata;
            set
            {
                if (_oraSelezionata == value)
                {
                    return;
                }
                _oraSelezionata = value;
                RaisePropertyChanged(nameof(OraSelezionata));
            }
        }
        /// <summary>
        /// Note is mandatory: both compile paths stop with an error when it is null or empty.
        /// NoteInterne is sent as it is.
        /// </summary>
        public string Note { get; set; }
        public string NoteInterne { get; set; }

        /// <summary>
        /// KmDistanza and TempoStrada are display texts filled by CaricaInformazioniDistanza,
        /// either with formatted values or with the ImpossibileCalcolare resource text.
        /// </summary>
        private string _kmDistanza;
        public string KmDistanza
        {
            get => _kmDistanza;
            set
            {
                if (_kmDistanza == value)
                {
                    return;
                }
                _kmDistanza = value;
                RaisePropertyChanged(nameof(KmDistanza));
            }
        }

        private string _tempoStrada;
        public string TempoStrada
        {
            get => _tempoStrada;
            set
            {
                if (_tempoStrada == value)
                {
                    return;
                }
                _tempoStrada = value;
                RaisePropertyChanged(nameof(TempoStrada));
            }
        }
        public string EmailCliente { get; set; }

        public bool SpecificaInizio
        {
            get => _specificaInizio;
            set
            {
                if (_specificaInizio == value)
                {
                    return;
                }
                _specificaInizio = value;
                // Turning it on recomputes the hours from start and end; turning it off leaves
                // OraSelezionata as it was, and ExeCompilaTask then derives the start as the end
                // minus those hours.
                CalcolaDurata();
                RaisePropertyChanged(nameof(SpecificaInizio));
            }
        }

        public bool InviaMailCliente
        {
            get => _inviaMailCliente;
            set
            {
                if (_inviaMailCliente == value)
                {
                    return;
                }
                _inviaMailCliente = value;
                RaisePropertyChanged(nameof(InviaMailCliente));
            }
        }

        private string _firmaTecnico;
        public string FirmaTecnico
        {
            get => _firmaTecnico;
            set
            {
                if (_firmaTecnico == value)
                {
                    return;
                }
                _firmaTecnico = value;
                RaisePropertyChanged(nameof(FirmaTecnico));
                RaisePropertyChanged(() => FirmaTecnicoPresente);
            }
        }

        /// <summary>
        /// A whitespace-only value counts as no signature.
        /// </summary>
        public bool FirmaTecnicoPresente => !string.IsNullOrWhiteSpace(FirmaTecnico);

        private string _firmaCliente;
        public string FirmaCliente
        {
            get => _firmaCliente;
            set
            {
                if (_firmaCliente == value)
                {
                    return;
                }
                _firmaCliente = value;
                RaisePropertyChanged(nameof(FirmaCliente));
                RaisePropertyChanged(() => FirmaClientePresente);
                // A customer signature clears ClienteNonPresente; setting ClienteNonPresente later
                // does not clear the signature, so both can be true, and ExeCompila2DoneAsync asks
                // which one to keep.
                if (FirmaClientePresente)
                {
                    ClienteNonPresente = false;
                }
            }
        }

        public bool FirmaClientePresente => !string.IsNullOrWhiteSpace(FirmaCliente);

        private bool _clienteNonPresente;

        public bool ClienteNonPresente
        {
            get => _clienteNonPresente;
            set
            {
                if (_clienteNonPresente == value)
                {
                    return;
                }
                _clienteNonPresente = value;
                RaisePropertyChanged(nameof(ClienteNonPresente));
            }
        }

        /// <summary>
        /// RichiestoProseguimentoLavoro goes straight into the report; Pagato is sent as 1 or 0.
        /// </summary>
        public bool RichiestoProseguimentoLavoro { get; set; }
        public bool Pagato { get; set; }

        /// <summary>
        /// Refresh reloads every list through Download.
        /// </summary>
        public ICommand Refresh { get; private set; }
        private async void ExeRefresh()
        {
            await Download();
        }
        /// <summary>
        /// These command properties build a new RelayCommand on every read.
        /// </summary>
        public ICommand MaterialiScelti => new RelayCommand(ExeMaterialiScelti);
        public ICommand TecniciScelti => new RelayCommand(TecniciSceltiPre);
        private async void TecniciSceltiPre()
        {
            ExeTecniciScelti();
            // Runs after ExeTecniciScelti, so the hours list matches the selection the subclass
            // has just confirmed.
            UpdateTecniciOre();
        }
        public ICommand VerificheScelte => new RelayCommand(ExeVerificheScelte);
        public ICommand CausaliScelte => new RelayCommand(ExeCausaliScelte);
        public ICommand Compila1Done => new RelayCommand(ExeCompila1Done);

        private async void ExeCompila1Done()
        {
            // The order check applies only with an explicit start; otherwise ExeCompilaTask
            // derives the start from the end minus the chosen hours.
            if (SpecificaInizio && GetInizio() > GetFine())
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                    CostantiApp.ResourceManager.GetString("Relazione_ErroreDataFineMinore"));
                return;
            }
            ExeCompila1DoneCore();
        }
        public ICommand Compila2Done => new RelayCommand(ExeCompila2Done);
        private async void ExeCompila2Done()
        {
            // The task is discarded; ExeCompila2DoneAsync shows its own messages for every failed
            // check.
            _ = ExeCompila2DoneAsync();
        }
        private async Task ExeCompila2DoneAsync()
        {
            // Checks run in this order and stop at the first failure: notes, then signatures when
            // they are mandatory, then the absent-customer conflict, then emails.
            if (string.IsNullOrEmpty(Note))
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                    CostantiApp.ResourceManager.GetString("Relazione_ErroreNoteAssenti"));
                return;
            }

            if (IsFirmeObbligatorie)
            {
                if (!FirmaTecnicoPresente)
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                        CostantiApp.ResourceManager.GetString("Relazione_ErroreFirmaTecnicoAssente"));
                    return;
                }

                // A missing customer signature is accepted when the customer is marked absent.
                if (!ClienteNonPresente && !FirmaClientePresente)
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                        CostantiApp.ResourceManager.GetString("Relazione_ErroreFirmaClienteAssente"));
                    return;
                }
            }

            // If the customer is both marked absent and signed, a true answer keeps the signature
            // and clears the absence flag; a false answer drops the signature and lets the
            // subclass redraw through RefreshFirme.
            if (ClienteNonPresente && FirmaClientePresente)
            {

                if (await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
                    CostantiApp.ResourceManager.GetString("Relazione_MessaggioChiediFirmaClienteOAssente"),
                    CostantiApp.ResourceManager.GetString("Relazione_MantieniFirma"),
                    CostantiApp.ResourceManager.GetString("Relazione_RimuoviFirma")))
                {
                    ClienteNonPresente = false;
                }
                else
                {
                    FirmaCliente = null;
                    RefreshFirme();
                }

            }

            (bool emailClienteOk, string emailCliente) = await GetEmailClientePerInvioRelazione();
            // GetEmailClientePerInvioRelazione has already shown its error.
            if (!emailClienteOk)
            {
                return;
            }

            // Distance is fetched first, so KmDistanza and TempoStrada are set before
            // ExeCompila2DoneCore runs.
            await CaricaInformazioniDistanza();

            ExeCompila2DoneCore();
        }

        /// <summary>
        /// Asks the server for travel distance and time for the logged-in operator and each
        /// technician in TecniciOreSelezionati, and writes the results as display texts.
        /// </summary>
        private async Task CaricaInformazioniDistanza()
        {
            // Any exception is swallowed, leaving the earlier texts unchanged, and
            // ExeCompila2DoneAsync goes on to the Core step.
            try
            {
                // The logged-in operator comes first with the page's own distance settings; every
                // entry shares the selected methodology.
                var parametri = new ParametriRichiestaDistanzaIntervento
                {
                    IdIntervento = _intervento.Id,
                    DataFineLavori = GetFine(),
                    ParametriOperatori = new List<ParametriOperatoreRichiestaDistanzaIntervento>
                    {
                        new ParametriOperatoreRichiestaDistanzaIntervento
                        {
                            // .Value throws when the user has no operator id; the catch then skips
                            // the whole lookup.
                            IdOperatore = CostantiApp.Utente.IdOperatore.Value,
                            TipoCalcoloKm = DistanzaSelezionata.Id,
                            IgnoraSedeOperatore = VisibileIgnoraSedeTecnico && IgnoraSedeTecnico,
                            TipoMetodologiaSvolgimento = (int?)TipoMetodologiaSvolgimentoSelezionato?.Id
                        }
                    }
                };

                foreach (var tecnicoSelezionato in TecniciOreSelezionati)
                {
                    // A technician with no distance choice is sent as CalcoloNecessario, and the
                    // ignore-office flag counts only while it is visible for that technician.
                    parametri.ParametriOperatori.Add(
                        new ParametriOperatoreRichiestaDistanzaIntervento
                        {
                            IdOperatore = tecnicoSelezionato.Model.IdOperatore,
                            TipoCalcoloKm = tecnicoSelezionato.DistanzaSelezionata?.Id ?? CalcolaDistanza.CalcoloNecessario,
                            IgnoraSedeOperatore = tecnicoSelezionato.VisibileIgnoraSedeTecnico && tecnicoSelezionato.IgnoraSedeTecnico,
                            TipoMetodologiaSvolgimento = (int?)TipoMetodologiaSvolgimentoSelezionato?.Id
                        });
                }

                List<InformazioniDistanzaEsportate> risposta = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetDistanzaIntervento(parametri);

                string impossibileCalcolare = CostantiApp.ResourceManager.GetString("ImpossibileCalcolare");

                // Answers are matched by operator id; a null list, a missing entry or null
                // Richieste gives the ImpossibileCalcolare text for both fields.
                InformazioniDistanzaEsportate operatoreLoggato = risposta?.FirstOrDefault(r => r.IdOperatore == CostantiApp.Utente.IdOperatore);
                if (operatoreLoggato?.Richieste != null)
                {
                    // Example: Km 12.34 gives "12.3 Km", with the current culture's decimal
                    // separator, and 5400 seconds give "01:30:00".
                    KmDistanza = $"{operatoreLoggato.Richieste.Km:0.0} Km";
                    TempoStrada = TimeSpan.FromSeconds(operatoreLoggato.Richieste.Secondi).ToString();
                }
                else
                {
                    KmDistanza = impossibileCalcolare;
                    TempoStrada = impossibileCalcolare;
                }

                // Each technician in the list is updated the same way, from its own entry in the
                // answer.
                foreach (TecnicoViewModel tecnicoSelezionato in TecniciOreSelezionati)
                {
                    InformazioniDistanzaEsportate informazioni = risposta?.FirstOrDefault(r => r.IdOperatore == tecnicoSelezionato.Model.IdOperatore);

                    if (informazioni?.Richieste != null)
                    {
                        tecnicoSelezionato.KmDistanza = $"{informazioni.Richieste.Km:0.0} Km";
                        tecnicoSelezionato.TempoStrada = TimeSpan.FromSeconds(informazioni.Richieste.Secondi).ToString();
                    }
                    else
                    {
                        tecnicoSelezionato.KmDistanza = impossibileCalcolare;
                        tecnicoSelezionato.TempoStrada = impossibileCalcolare;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Enabled only while no report is being sent: RelazioneInInvio is set at the start of
        /// ExeCompilaTask and cleared in its finally.
        /// </summary>
        public ICommand Compila => new RelayCommand(ExeCompila, CanCompila);

        private bool CanCompila()
        {
            return !RelazioneInInvio;
        }

        private void ExeCompila()
        {
            _ = ExeCompilaTask();
        }

        private async Task ExeCompilaTask()
        {
            RelazioneInInvio = true;

            try
            {
                // OraSelezionata is parsed with the invariant culture, so "1.5" reads as one and a
                // half hours on any device.
                float durata = float.Parse(OraSelezionata, CultureInfo.InvariantCulture);
                DateTime fine = GetFine();
                // Example: end 17:00 with "1.5" and no explicit start gives a start of 15:30.
                DateTime inizio = SpecificaInizio ? GetInizio() : fine.AddHours(-durata);

                if (fine < inizio)
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                        CostantiApp.ResourceManager.GetString("Relazione_ErroreDataFineMinore"));
                    return;
                }

                // These repeat the checks of ExeCompila2DoneAsync just before sending; each return
                // still passes through finally, which resets Loading and RelazioneInInvio.
                if (string.IsNullOrEmpty(Note))
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                        CostantiApp.ResourceManager.GetString("Relazione_ErroreNoteAssenti"));
                    return;
                }

                if (IsFirmeObbligatorie)
                {
                    if (!FirmaTecnicoPresente)
                    {
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                            CostantiApp.ResourceManager.GetString("Relazione_ErroreFirmaTecnicoAssente"));
                        return;
                    }

                    if (!ClienteNonPresente && !FirmaClientePresente)
                    {
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                            CostantiApp.ResourceManager.GetString("Relazione_ErroreFirmaClienteAssente"));
                        return;
                    }
                }

                (bool emailClienteOk, string emailCliente) = await GetEmailClientePerInvioRelazione();
                if (!emailClienteOk)
                {
                    return;
                }

                // Loading is raised only after every check that needs no server call has passed.
                Loading = true;

                // Every article in the master list with a positive quantity goes in, whatever the
                // current search filter shows.
                List<ArticoloViewModel> articoliSelezionati = _articoliTotali.Where(c => c.Quantita > 0).ToList();
                List<ArticoloSerializzabile> articoliSerializzabili = articoliSelezionati.Select(c => new ArticoloSerializzabile(c.GetArticoloEsportato(), c.Quantita)).ToList();
                // Only ticked technicians from the hours list are sent, each with its hours,
                // distance choice and effective ignore-office flag.
                List<CollegaRelazioneSerializzabile> tecnici = TecniciOreSelezionati
                    .Where(c => c.IsSelezionato)
                    .Select(e => new CollegaRelazioneSerializzabile(e.Model.IdOperatore, e.Model.Username, e.Nome, e.Ora, e.DistanzaSelezionata?.Id, e.VisibileIgnoraSedeTecnico && e.IgnoraSedeTecnico))
                    .ToList();

                // Example: a total of 2 hours with a technician at 3 hours asks for confirmation;
                // declining stops the send.
                if (tecnici.Any(t => t.Ore > durata) && !(await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
                    CostantiApp.ResourceManager.GetString("Relazione_MessaggioContraddizioniDurata"))))
                {
                    return;
                }

                List<ManutenzioneEsportata> manutenzioni = Manutenzioni.Where(c => c.IsSelezionato).Select(c => c.Model).ToList();
                List<TipologiaCausaleInterventoEsportata> causali = Causali.Where(c => c.IsSelezionato).Select(c => c.Model).ToList();

                // Signatures are sent only when the online context's Protocollo is 2; otherwise
                // both go as null.
                bool canFirma = CostantiApp.UnitOfWork.ContestoOnline.Protocollo == 2;

                // The position may be null, in which case latitude and longitude are sent as null.
                PosizioneCorrente locazione = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();

                var parametri = new RelazioneSerializzabile(
                    _intervento.Id,
                    articoliSerializzabili,
                    DistanzaSelezionata.Id,
                    VisibileIgnoraSedeTecnico && IgnoraSedeTecnico,
                    durata,
                    Note,
                    NoteInterne,
                    StatoSelezionato.Id,
                    inizio,
                    fine,
                    tecnici,
                    manutenzioni,
                    causali,
                    canFirma ? FirmaTecnico : null,
                    canFirma ? FirmaCliente : null,
                    ClienteNonPresente,
                    emailCliente, (int)TipoMetodologiaSvolgimentoSelezionato.Id,
                    RichiestoProseguimentoLavoro,
                    Pagato ? 1 : 0,
                    locazione?.Latitudine,
                    locazione?.Longitudine, null);
                // The answer decides the outcome: null leads to the no-connection message, "OK" to
                // success, and any other string to the generic error.
                string inviato = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.InviaRelazioneIntervento(parametri);
                // Cleared before the dialogs, so the spinner does not stay over them; finally
                // clears it again on every other path.
                Loading = false;
                if (inviato != null)
                {
                    switch (inviato)
                    {
                        case "OK":

                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"),
                                CostantiApp.ResourceManager.GetString("Relazione_MessaggioCompletata"));

                            // On success the local intervention is closed and marked
                            // ChiusoDaTecnico before the app returns to the root page.
                            _intervento.Chiudi();
                            _intervento.StatoIntervento = StatoIntervento.ChiusoDaTecnico;

                            GoToRoot();
                            break;
                        default:
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                                CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                            break;
                    }
                }
                else
                {
                    await ShowInternetAssente();
                }
            }
            catch (Exception)
            {
                // Any exception while building or sending the report ends here with the generic
                // error message.
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                    CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
            }
            finally
            {
                Loading = false;
                RelazioneInInvio = false;
            }
        }

        private async Task<(bool, string)> GetEmailClientePerInvioRelazione()
        {
            // With mail sending off it returns (true, "") and checks no address.
            string emailCliente = "";
            if (InviaMailCliente)
            {
                if (EmailSelezionate != null && EmailSelezionate.Any())
                {
                    foreach (String email in EmailSelezionate)
                    {
                        if (emailCliente != "")
                        {
                            emailCliente += ";";
                        }
                        string emailTrim = email.Trim();
                        // The pattern requires letters, digits, _, - or . before and after the @,
                        // and an ending of 2 to 5 letters after the last dot.
                        if (string.IsNullOrWhiteSpace(emailTrim) || !Regex.IsMatch(emailTrim, @"^[a-zA-Z0-9_\-\.]+@[a-zA-Z0-9_\-\.]+\.[a-zA-Z]{2,5}$"))
                        {
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                                    CostantiApp.ResourceManager.GetString("Relazione_ErroreEmailCliente"));
                            return (false, null);
                        }
                        emailCliente += emailTrim;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(EmailCliente) || EmailCliente.Trim(';').Split(';').ToList().Any(i => !Regex.IsMatch(i, @"^[a-zA-Z0-9_\-\.]+@[a-zA-Z0-9_\-\.]+\.[a-zA-Z]{2,5}$")))
                    {
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                                CostantiApp.ResourceManager.GetString("Relazione_ErroreEmailCliente"));
                        return (false, null);
                    }

                    emailCliente = EmailCliente;
                }
            }

            return (true, emailCliente);
        }

        /// <summary>
        /// Plain auto-property, with no change notification.
        /// </summary>
        public bool RelazioneInInvio { get; set; }

        public ICommand Filtra { get; private set; }
        protected void ExeFiltra(string filtro)
        {
            // Nothing to filter before the first successful download.
            if (_articoliTotali == null)
                return;

            if (string.IsNullOrEmpty(filtro))
            {
                Articoli = new ObservableCollection<ArticoloViewModel>(_articoliTotali);
                return;
            }
            // Matching is case-insensitive because both the filter and the article fields are
            // lowered.
            filtro = filtro.ToLower().Trim();

            List<ArticoloViewModel> articoliFiltrati = new List<ArticoloViewModel>(_articoliTotali);
            // Each space-separated word must appear in the code, name or description, and the
            // words narrow the list one after another; for example, "valvola ottone" keeps only
            // articles that contain both. Distinct skips repeated words.
            string[] filtri = filtro.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (filtri.Any())
            {
                filtri = filtri.Distinct().ToArray();
                foreach (string s in filtri)
                {
                    // A null Descrizione counts as no match; Codice and Nome are read without a
                    // null check.
                    articoliFiltrati = articoliFiltrati.Where(c => c.Codice.ToLower().Contains(s) || c.Nome.ToLower().Contains(s) || (c.Descrizione?.ToLower().Contains(s) ?? false)).ToList();
                }
            }
            // A new collection replaces the shown list and gets the ArticoliAggiunti handler
            // through the setter.
            Articoli = new ObservableCollection<ArticoloViewModel>(articoliFiltrati);
        }
        public ICommand ApriFirmaCliente => new RelayCommand(ExeApriFirmaCliente);
        public ICommand ApriFirmaTecnico => new RelayCommand(ExeApriFirmaTecnico);
        public ICommand ConfermaFirma => new RelayCommand(ExeConfermaFirma);
        public ICommand IndietroCommand => new RelayCommand(Indietro);
        public ICommand RimuoviEmailSelezionata => new RelayCommand<string>(ExeRimuoviEmailSelezionata);

        /// <summary>
        /// Removes the first equal string; nothing happens when the address is not in the list.
        /// </summary>
        private void ExeRimuoviEmailSelezionata(string email)
        {
            EmailSelezionate.Remove(email);
        }

        /// <summary>
        /// Enabled according to the logged-in user's PuoCreareArticoloCustom.
        /// </summary>
        public ICommand AggiungiArticoloCustom => new RelayCommand(ExeAggiungiArticoloCustom, () => CostantiApp.Utente.PuoCreareArticoloCustom);

        protected ScegliArticoliViewModelBase(InterventoViewModelBase intervento)
        {
            // Filtra must exist before anything sets FiltroRicerca or Download runs, since both
            // execute it.
            Filtra = new RelayCommand<string>(ExeFiltra);
            Refresh = new RelayCommand(ExeRefresh);

            _intervento = intervento;

            // The Imposta value is left out of the pick list, and the first remaining state is the
            // default.
            Stati = Enum.GetValues(typeof(StatoImpiantoIntervento))
                .Cast<StatoImpiantoIntervento>()
                .Where(tipo => tipo != StatoImpiantoIntervento.Imposta)
                .Select(tipo => new EnumViewModel<StatoImpiantoIntervento>(tipo, StringGetter.GetString(tipo)))
                .ToList();

            StatoSelezionato = Stati.First();

            TipiMetodologiaSvolgimento = Enum.GetValues(typeof(TipoMetodologiaSvolgimento))
                .Cast<TipoMetodologiaSvolgimento>()
                .Where(tipo => tipo != TipoMetodologiaSvolgimento.Imposta)
                .Select(tipo => new EnumViewModel<TipoMetodologiaSvolgimento>(tipo, StringGetter.GetString(tipo)))
                .ToList();
            // The intervention's own methodology is preselected when it is set; otherwise the
            // first entry of the list is used.
            TipoMetodologiaSvolgimentoSelezionato = intervento.TipoMetodologiaSvolgimento != TipoMetodologiaSvolgimento.Imposta ?
                TipiMetodologiaSvolgimento.FirstOrDefault(t => t.Id == intervento.TipoMetodologiaSvolgimento) :
                TipiMetodologiaSvolgimento.First();

            // 36 steps of half an hour, from 0.5 to 18; index i stands for (i + 1) × 0.5 hours,
            // which GetMezzeOreDaMinuti relies on.
            Ore = new List<string>
            {
                "0.5",
                "1",
                "1.5",
                "2",
                "2.5",
                "3",
                "3.5",
                "4",
                "4.5",
                "5",
                "5.5",
                "6",
                "6.5",
                "7",
                "7.5",
                "8",
                "8.5",
                "9",
                "9.5",
                "10",
                "10.5",
                "11",
                "11.5",
                "12",
                "12.5",
                "13",
                "13.5",
                "14",
                "14.5",
                "15",
                "15.5",
                "16",
                "16.5",
                "17",
                "17.5",
                "18"
            };

            // The default before any correction based on the times.
            OraSelezionata = Ore.First();

            Distanze = EnumCalcolaDistanzaHelper.ListaSelezionabiliInRelazione.Select(d => new EnumViewModel<CalcolaDistanza>(d, StringGetter.GetString(d))).ToList();

            // Setting it here also fills VisibileIgnoraSedeTecnico.
            DistanzaSelezionata = Distanze.First();

            // The end defaults to now when the intervention has none.
            DataFine = intervento.DataFine ?? DateTime.Now;
            if (intervento.DataInizio != null)
            {
                // ProvaCorrezioneOra runs before SpecificaInizio is set; once SpecificaInizio
                // becomes true, CalcolaDurata replaces the hours with the start-to-end span
                // whenever that span gives a valid index.
                ProvaCorrezioneOra();

                DataInizio = intervento.DataInizio.Value;
                SpecificaInizio = true;
            }
            else if (intervento.DataPianificato != null)
            {
                // A planned date gives a start, but SpecificaInizio stays false, so the hours are
                // not derived from it.
                DataInizio = intervento.DataPianificato.Value;
            }
            else
            {
                // With no dates at all, the start is one minute before the end.
                DataInizio = DataFine.AddMinutes(-1);
            }

            InviaMailCliente = false;

            EmailSelezionate = new ObservableCollection<string>();
            TecniciOreSelezionati = new ObservableCollection<TecnicoViewModel>();

            // Download is not awaited, so the lists fill in after the constructor returns.
            _ = Download();
        }

        private void ProvaCorrezioneOra()
        {
            try
            {
                if (_intervento.DataInizio != null)
                {
                    // Preselects the hours from the time elapsed since the intervention started;
                    // for example, a start 100 minutes ago selects index 3, "2".
                    double differenza = (DateTime.Now - _intervento.DataInizio.Value).TotalMinutes;
                    int numero = GetMezzeOreDaMinuti(differenza);

                    if (numero >= Ore.Count)
                    {
                        OraSelezionata = Ore.Last();
                    }
                    else if (numero >= 0)
                    {
                        OraSelezionata = Ore[numero];
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        protected void CalcolaDurata()
        {
            // Works only with an explicit start; otherwise OraSelezionata is left alone.
            if (!SpecificaInizio)
            {
                return;
            }

            try
            {
                double differenza = (DataFineCompleta - DataInizioCompleta).TotalMinutes;
                int numero = GetMezzeOreDaMinuti(differenza);

                // A negative index, which happens when the end is 30 minutes or more before the
                // start, keeps the previous choice.
                if (numero >= 0 && numero < Ore.Count)
                {
                    OraSelezionata = Ore[numero];
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private int GetMezzeOreDaMinuti(double tempo)
        {
            // Rounds up to the next half hour and turns the result into an index of Ore. For
            // example, 100 minutes gives 3, "2"; exactly 90 gives 3, lowered to 2, "1.5"; 20 or 0
            // gives 0, "0.5". The cast truncates toward zero, so -45 gives -1, which callers must
            // check.
            var numero = (int)(tempo / 30);
            if (numero > 0 && tempo % 30 == 0)
            {
                numero -= 1;
            }
            // Caps the index at the last entry, "18".
            if (numero >= Ore.Count)
            {
                return Ore.Count - 1;
            }

            return numero;
        }

        private void UpdateTecniciOre()
        {
            // Removes entries whose technician has been deselected; ToList takes a snapshot, so
            // removing inside the loop is allowed. Entries with no match in Tecnici stay.
            foreach (TecnicoViewModel to in TecniciOreSelezionati.ToList().Where(to => Tecnici.Any(t => t.Model.IdOperatore == to.Model.IdOperatore && !t.IsSelezionato)))
            {
                TecniciOreSelezionati.Remove(to);
            }

            // Adds each newly selected technician once; existing entries stay as they are, hours
            // included.
            foreach (TecnicoViewModel t in Tecnici.Where(t => t.IsSelezionato && TecniciOreSelezionati.All(to => to.Model.IdOperatore != t.Model.IdOperatore)))
            {
                TecniciOreSelezionati.Add(t);
            }
        }

        private async Task GetCalcoloOreServer()
        {
            try
            {
                // Preselects the total hours and each technician's hours from the server's time
                // record for this intervention.
                InformazioniTempoInterventoEsportate risposta = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetTempoIntervento(_intervento.Id);
                if (risposta != null)
                {
                    if (risposta.MinutiIntervento != null)
                    {
                        int numero = GetMezzeOreDaMinuti(risposta.MinutiIntervento.Value);
                        // Ore is indexed directly; any exception from here on is swallowed by the
                        // empty catch, leaving the current choices.
                        OraSelezionata = Ore[numero];
                    }

                    foreach (InformazioniTempoInterventoTecnicoEsportate tecnicoTempo in risposta.TempiTecnici)
                    {
                        TecnicoViewModel tecnico = Tecnici.FirstOrDefault(f => f.Model.IdOperatore == tecnicoTempo.IdOperatore);
                        if (tecnico != null)
                        {
                            int numero = GetMezzeOreDaMinuti(tecnicoTempo.MinutiIntervento);
                            // Marks the technician selected and sets its hours;
                            // TecniciOreSelezionati is updated only when TecniciScelti runs
                            // UpdateTecniciOre.
                            tecnico.IsSelezionato = true;
                            tecnico.OraSelezionata = Ore[numero];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private async Task Download()
        {
            // The steps run one after another, each with its own MessaggioPerUtente; a null answer
            // for articles, technicians or Manutenzioni stops the load and leaves the page through
            // ErroreRete.
            IsRefreshing = true;

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Articoli");
            // Clearing raises Reset, not Add, so ArticoliAggiunti leaves the master list alone.
            Articoli?.Clear();
            List<ArticoloEsportato> articoli = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetArticoli();
            if (articoli == null)
            {
                IsRefreshing = false;
                ErroreRete();
                return;
            }

            _articoliTotali = articoli
                .Select(c => new ArticoloViewModel(c))
                .ToList();

            Articoli = new ObservableCollection<ArticoloViewModel>(_articoliTotali);
            // Reapplies the current search text to the fresh list.
            Filtra.Execute(FiltroRicerca);

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Tecnici");
            List<CollegaEsportato> tecnici = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetTecnici();
            if (tecnici == null)
            {
                IsRefreshing = false;
                ErroreRete();
                return;
            }
            // Each technician gets the shared Ore list and the intervention's existing record for
            // the same operator, if there is one.
            var collegamenti = tecnici.Select(c => new TecnicoViewModel(c, Ore, _intervento.Tecnici?.FirstOrDefault(t => t.IdOperatore == c.IdOperatore)));
            Tecnici = new ObservableCollection<TecnicoViewModel>(collegamenti);
            // The hours list starts empty again; GetCalcoloOreServer below selects technicians but
            // does not add them here.
            TecniciOreSelezionati = new ObservableCollection<TecnicoViewModel>();

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Verifiche");
            List<ManutenzioneEsportata> manutenzioni = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetManutenzioni();
            if (manutenzioni == null)
            {
                IsRefreshing = false;
                ErroreRete();
                return;
            }

            Manutenzioni = new ObservableCollection<ManutenzioneViewModel>(manutenzioni.Select(c => new ManutenzioneViewModel(c)));

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_CausaliIntervento");
            List<TipologiaCausaleInterventoEsportata> causali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetTipologieCausale();
            // Causes are optional: a null answer gives an empty list instead of an error.
            causali ??= new List<TipologiaCausaleInterventoEsportata>();
            // Causes already linked to the intervention start selected.
            Causali = new ObservableCollection<CausaleInterventoViewModel>(
                causali.Select(c => new CausaleInterventoViewModel(c)
                {
                    IsSelezionato = _intervento.Causali?.Any(ci => ci.Id == c.Id) == true
                }));

            // The suggested addresses also allow null, which leaves an empty list.
            List<string> suggerite = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetIndirizziEmailSuggeriti(_intervento.Id);
            EmailSuggerite = new List<string>();
            EmailSuggeriteFiltrate = new ObservableCollection<String>();
            if (suggerite != null)
            {
                EmailSuggerite = suggerite;
            }

            // Runs last because it needs Tecnici and Ore to be filled.
            await GetCalcoloOreServer();

            IsRefreshing = false;
        }

        /// <summary>
        /// Shows the no-connection message and only then goes back.
        /// </summary>
        private async void ErroreRete()
        {
            await ShowInternetAssente();
            Indietro();
        }
    }
}
