/*
 * Builds, once in the constructor, the menu of tappable entries for one exported control unit,
 * choosing which entries appear from the logged-in user's permissions and from the unit's own
 * data. Each entry gets a label from the resource manager, a colour, an image path from the
 * subclass's ConvertImage, and a callback into one of the abstract View methods. The Tap command
 * just runs the tapped entry's callback, so all navigation lives in subclasses. Adding a note asks
 * the user through a subclass dialog, sends the text to the server while Loading is raised, and on
 * an "OK:" reply stores the returned text into the unit's Note.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ColorConverters;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Centrali.Comandi;

namespace CyroLio.ViewModelsBase.Centrali.Expand
{
    public abstract class ListExpandViewModelBase : ViewModelBase
    {
        #region Private fields

        /// <summary>
        ///     Oggetto della centrale
        /// </summary>
        private readonly CentraleEsportata _centrale;

        /// <summary>
        ///     True se in loading
        /// </summary>
        private bool _loading;

        #endregion

        #region Constructor

        /// <summary>
        ///     Logica di avvio
        /// </summary>
        /// <param name="centrale"></param>
        protected ListExpandViewModelBase(CentraleEsportata centrale)
        {
            // Stored before any Add call because AddNavigatore reads it; the note flow and Note
            // also depend on it afterwards.
            _centrale = centrale;
            // Created before the Add calls, which all append to it, so the order of the calls
            // below is the order the entries are shown in.
            Expands = new List<ExpandViewModel>();
            // Info, outputs and users are added for every user and are always the first three
            // entries.
            AddInfo();
            AddUscite();
            AddUtenti();
            // AddTicket checks this same permission itself, so this test only saves the call.
            if (CostantiApp.Utente.PuoVisualizzareInfoTicket)
                AddTicket();
            if (CostantiApp.Utente.PuoVisualizzareInfoInterventi)
                AddInterventi();
            // centrale is read directly here, so it must not be null for construction to succeed.
            if (centrale.ContieneTelecamere)
                AddTelecamere();
            // Code changing is offered to non-operators and to operators who may view sensitive
            // info. AddCambiaCodici also has its own rule for operators.
            if (!CostantiApp.Utente.IsOperatore || CostantiApp.Utente.PuoVisualizzareInfoSensibili)
                AddCambiaCodici();
            // Operator-only entries. Inside them, contacts also need PuoVisualizzareInfoContatti
            // and the navigator needs both coordinates, so an operator may get fewer than these
            // seven.
            if (CostantiApp.Utente.IsOperatore)
            {
                AddNote();
                AddContatti();
                AddScadenze();
                AddNavigatore();
                AddColleghi();
                if (CostantiApp.Utente.CreazioneCentraliAbilitata)
                    AddImpostazionePeriferica();
                AddTestPort();
            }
            // Binds the tap to ExeTap, which runs whatever ClickAction the tapped entry carries.
            Tap = new RelayCommand<ExpandViewModel>(ExeTap);

            // Added after Tap and after all the other entries, so when LinkGestione is not blank
            // this entry is always last.
            if (!string.IsNullOrWhiteSpace(centrale.LinkGestione))
                AddLinkGestione();
        }

        #endregion

        #region Proprietà pubbliche

        /// <summary>
        ///     Espandibili da mostrare
        /// </summary>
        public List<ExpandViewModel> Expands { get; }

        /// <summary>
        ///     True se in loading
        /// </summary>
        public bool Loading
        {
            // Setter raises the change only when the value differs, so setting true twice notifies
            // once.
            get => _loading;
            set
            {
                if (_loading == value)
                    return;
                _loading = value;
                RaisePropertyChanged("Loading");
            }
        }

        #endregion

        #region Comandi pubblici

        /// <summary>
        ///     Comando tap: esegue la relativa azione
        /// </summary>
        public ICommand Tap { get; }

        /// <summary>
        ///     Logica comando tap
        /// </summary>
        /// <param name="e"></param>
        protected void ExeTap(ExpandViewModel e)
        {
            // Every entry built here sets ClickAction, and the parameter is used without a null
            // check, so the bound item must be one of these entries.
            e.ClickAction.Invoke();
        }

        #endregion

        #region Aggiungi espandibili

        /// <summary>
        /// Shares the info entry's colour and image; only the label and the action tell the two
        /// apart.
        /// </summary>
        private void AddLinkGestione()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Gestione"),
                Colore = MaterialColors.LightBlue,
                Immagine = ConvertImage("Expand", "expand_info"),
                ClickAction = ViewLinkGestione
            };
            Expands.Add(expModel);
        }

        /// <summary>
        /// Always the first entry in Expands.
        /// </summary>
        private void AddInfo()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("InfoAvanzate"),
                Colore = MaterialColors.LightBlue,
                Immagine = ConvertImage("Expand", "expand_info"),
                ClickAction = ViewInfo
            };
            Expands.Add(expModel);
        }

        /// <summary>
        /// Uses the same image as AddImpostazionePeriferica.
        /// </summary>
        private void AddTestPort()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("TestaPorte"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_periferica"),
                ClickAction = ViewTestPort
            };
            Expands.Add(expModel);
        }

        private void AddUscite()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Uscite"),
                Colore = MaterialColors.Blue,
                Immagine = ConvertImage("Expand", "expand_uscite"),
                ClickAction = ViewUscite
            };
            Expands.Add(expModel);
        }

        private void AddUtenti()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Tabs_Utenti"),
                Colore = MaterialColors.Green,
                Immagine = ConvertImage("Expand", "expand_utenti"),
                ClickAction = ViewUtenti
            };
            Expands.Add(expModel);
        }

        private void AddTicket()
        {
            // Repeats the constructor's condition, so either check alone is enough to hide the
            // entry.
            if (!CostantiApp.Utente.PuoVisualizzareInfoTicket)
                return;

            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Ticket"),
                Colore = MaterialColors.Pink,
                Immagine = ConvertImage("Expand", "expand_ticket"),
                ClickAction = ViewTicket
            };
            Expands.Add(expModel);
        }

        private void AddInterventi()
        {
            // Repeats the constructor's condition, so either check alone is enough to hide the
            // entry.
            if (!CostantiApp.Utente.PuoVisualizzareInfoInterventi)
                return;

            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Interventi"),
                Colore = MaterialColors.Orange,
                Immagine = ConvertImage("Expand", "expand_interventi"),
                ClickAction = ViewInterventi
            };
            Expands.Add(expModel);
        }

        private void AddTelecamere()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Telecamere"),
                Colore = MaterialColors.Red,
                Immagine = ConvertImage("Expand", "expand_telecamere"),
                ClickAction = ViewTelecamere
            };
            Expands.Add(expModel);
        }

        private void AddCambiaCodici()
        {
            // Same rule as the constructor's condition, written negated: an operator without
            // sensitive-info permission gets no entry, while a non-operator always gets one,
            // whatever that flag says.
            if (CostantiApp.Utente.IsOperatore && !CostantiApp.Utente.PuoVisualizzareInfoSensibili)
                return;

            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("CambiaCodici"),
                Colore = MaterialColors.LightGreen,
                Immagine = ConvertImage("Expand", "expand_codici"),
                ClickAction = ViewCodici
            };
            Expands.Add(expModel);
        }

        private void AddNote()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("AggiungiNota"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_note"),
                ClickAction = AggiungiNota
            };
            Expands.Add(expModel);
        }

        private void AddContatti()
        {
            // Only this method applies the contacts permission, and it is reached only for
            // operators.
            if (!CostantiApp.Utente.PuoVisualizzareInfoContatti)
                return;

            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Contatti"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_contatti"),
                ClickAction = ViewContatti
            };
            Expands.Add(expModel);
        }

        private void AddScadenze()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Scadenze"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_scadenze"),
                ClickAction = ViewScadenze
            };
            Expands.Add(expModel);
        }
        private void AddNavigatore()
        {
            // Both coordinates must be present; the ?. also makes a null _centrale skip the entry
            // instead of throwing here.
            if (_centrale?.Latitudine == null || _centrale?.Longitudine == null)
                return;

            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Navigatore"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_navigatore"),
                ClickAction = ViewNavigatore
            };
            Expands.Add(expModel);
        }

        private void AddColleghi()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("Colleghi"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_colleghi"),
                ClickAction = ViewColleghi
            };
            Expands.Add(expModel);
        }

        /// <summary>
        /// Reached only for operators with CreazioneCentraliAbilitata.
        /// </summary>
        private void AddImpostazionePeriferica()
        {
            var expModel = new ExpandViewModel
            {
                Nome = CostantiApp.ResourceManager.GetString("ImpostaPeriferica"),
                Colore = MaterialColors.DarkerGray,
                Immagine = ConvertImage("Expand", "expand_periferica"),
                ClickAction = ViewPerifericaComunicazione
            };
            Expands.Add(expModel);
        }

        #endregion

        #region Aggiungi nota

        /// <summary>
        ///     Mostra i campi per l'aggiunta di una nota con relativa logica
        /// </summary>
        private async void AggiungiNota()
        {
            // The dialog result carries Ok for confirm or cancel and Codice with the typed text,
            // which is what gets sent as the note.
            var risultato = await MostraMessaggioRisposta(CostantiApp.ResourceManager.GetString("Messaggio_AggiungiNota"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Ok"), CostantiApp.ResourceManager.GetString("Annulla"));
            // Cancelling ends the flow before Loading is touched or anything is sent.
            if (!risultato.Ok)
                return;

            // Raised only after the user confirms, and lowered as soon as the reply arrives,
            // before any message is shown.
            Loading = true;

            // The note text goes to the server together with the unit's IdCentrale.
            var valoreRichiesta = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.AggiungiNota(_centrale.IdCentrale, risultato.Codice);

            Loading = false;

            // Three outcomes: a null reply is treated as no connection, a reply not starting with
            // "OK:" (ordinal, case-sensitive) shows the generic error, and anything else is
            // success.
            if (valoreRichiesta == null)
                ShowInternetAssente();
            else if (!valoreRichiesta.StartsWith("OK:", StringComparison.Ordinal))
                MostraMessaggio(CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"));
            else
            {
                // The success message is shown before Note changes.
                MostraMessaggio(CostantiApp.ResourceManager.GetString("Messaggio_NotaAggiunta"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"));
                // Substring(3) drops the "OK:" prefix: a reply of "OK:abc" stores "abc". Going
                // through the Note setter replaces the unit's notes with that text and notifies
                // the view.
                Note = valoreRichiesta.Substring(3);
            }
        }

        #endregion

        #region Proprietà pubbliche

        /// <summary>
        ///     Note della centrale
        /// </summary>
        public string Note
        {
            // There is no backing field: Note reads and writes _centrale.Note directly, raising
            // the change only when the value differs.
            get => _centrale.Note;
            set
            {
                if (_centrale.Note == value)
                    return;
                _centrale.Note = value;
                RaisePropertyChanged("Note");
            }
        }

        #endregion

        #region Metodi virtuali

        /// <summary>
        /// Called with the folder "Expand" and an image name; the subclass decides how that becomes
        /// the Immagine value.
        /// </summary>
        protected abstract string ConvertImage(string percorso, string immagine);
        /// <summary>
        /// The View methods are the ClickActions of the entries and run when the matching entry is
        /// tapped.
        /// </summary>
        public abstract void ViewInfo();
        public abstract void ViewTestPort();
        public abstract void ViewUscite();
        public abstract void ViewUtenti();
        public abstract void ViewTicket();
        public abstract void ViewInterventi();
        public abstract void ViewTelecamere();
        public abstract void ViewCodici();
        public abstract void ViewContatti();
        public abstract void ViewScadenze();
        public abstract void ViewNavigatore();
        public abstract void ViewColleghi();
        public abstract void ViewPerifericaComunicazione();
        public abstract void ViewLinkGestione();
        /// <summary>
        /// Used by the note flow for both the success message and the generic error.
        /// </summary>
        protected abstract void MostraMessaggio(string messaggio, string titolo);
        /// <summary>
        /// Used by the note flow when the server call returns null.
        /// </summary>
        protected abstract void ShowInternetAssente();
        /// <summary>
        /// Must return a result exposing Ok and Codice, which AggiungiNota reads.
        /// </summary>
        protected abstract System.Threading.Tasks.Task<ComandoViewModelBase.RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale, string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla);
        #endregion
    }
}
