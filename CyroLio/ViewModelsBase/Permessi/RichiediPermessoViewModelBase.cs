/*
 * Runs a leave request from confirmation to submission, with the dialogs, navigation and start and
 * end dates supplied by a subclass. The Richiedi command calls ExeRichiedi, which checks the
 * entered fields, checks the dates and checks for overlaps with the collection given to the
 * constructor. It then reads the device position and sends the request through the online
 * repository. The reply decides whether the form shows success and navigates back, reports no
 * connection, or shows a generic error. Each step awaits the previous dialog, so the user sees one
 * message at a time.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JalleNix;
using System.Linq;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Interfacce;

namespace CyroLio.ViewModelsBase.Permessi
{
    /// <summary>
    /// Leave request form; the dates come from GetInizio and GetFine, not the DataInizio and
    /// DataFine properties.
    /// </summary>
    public abstract class RichiediPermessoViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Read only by the overlap check in ExeRichiedi; if it is null, Any throws and the catch
        /// shows the generic error message.
        /// </summary>
        private ModelProject.ObservableCollection<ModelProject.PermessoOperatoreEsportato> _permessiEsistenti;
        private CyroLio.Helpers.EnumViewModel<TipoPermessoOperatore> _tipoPermessoSelezionato;
        
        /// <summary>
        /// The operator's requests, as the list the form is opened from holds them, for the
        /// overlap check.
        /// </summary>
        protected RichiediPermessoViewModelBase(ModelProject.ObservableCollection<ModelProject.PermessoOperatoreEsportato> permessiEsistenti)
        {
            _permessiEsistenti = permessiEsistenti;
        }
        
        /// <summary>
        /// Called once per submission, after the text fields pass; the result must be strictly
        /// earlier than GetFine's or the request stops.
        /// </summary>
        protected abstract DateTime GetInizio();

        protected abstract DateTime GetFine();

        /// <summary>
        /// The dialog hooks are awaited in turn, so each implementation should complete its task
        /// only when the user has dismissed the dialog.
        /// </summary>
        protected abstract Task MostraMessaggio(string titolo, string messaggio);
        protected abstract Task<bool> ChiediConferma(string titolo, string messaggio);
        protected abstract Task ShowInternetAssente();
        protected abstract Task GoBack();

        /// <summary>
        /// A plain property with no change notification, so a binding sees only the list present
        /// when it first reads it.
        /// </summary>
        public List<CyroLio.Helpers.EnumViewModel<TipoPermessoOperatore>> TipiPermesso { get; set; }

        public CyroLio.Helpers.EnumViewModel<TipoPermessoOperatore> TipoPermessoSelezionato
        {
            get
            {
                return _tipoPermessoSelezionato;
            }
            set
            {
                // object.Equals also covers null on either side, so setting the same selection
                // twice raises no PropertyChanged.
                if (Equals(_tipoPermessoSelezionato, value)) return;
                _tipoPermessoSelezionato = value;
                RaisePropertyChanged("TipoPermessoSelezionato");
            }
        }

        /// <summary>
        /// Oggetto and Descrizione raise no notification; ExeRichiedi reads their current values
        /// when it runs.
        /// </summary>
        public string Oggetto { get; set; }

        public string Descrizione { get; set; }

        public DateTime DataInizio { get; set; }

        public DateTime DataFine { get; set; }

        public ICommand Richiedi
        {
            get
            {
                // Each read returns a new RelayCommand with no CanExecute, so the command stays
                // enabled even while a request is still running.
                return new RelayCommand(ExeRichiedi);
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, and an exception that reaches the try is
        /// turned into a message rather than propagated.
        /// </summary>
        private async void ExeRichiedi()
        {
            try
            {
                var confermato = await ChiediConferma(CostantiApp.ResourceManager.GetString("Permessi_TitoloMessaggioConfermaRichiesta"), CostantiApp.ResourceManager.GetString("Permessi_MessaggioConfermaRichiesta"));
                // Confirmation is asked before the fields are checked.
                if (!confermato) return; // non ha confermato
                // Whitespace-only text counts as empty, so "  " in either field stops the request.
                if (string.IsNullOrWhiteSpace(Oggetto) || string.IsNullOrWhiteSpace(Descrizione))
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_CompilaCampi"));
                    return;
                }

                var inizio = GetInizio();
                var fine = GetFine();
                // Equal start and end is rejected as well as an earlier end.
                if(inizio >= fine)
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Relazione_ErroreDataFineMinore"));
                    return;
                }

                // Any overlap with an existing request, including containment either way, asks for
                // a second confirmation. Requests with a null date never match.
                if (_permessiEsistenti.Any(p =>
                          inizio >= p.DataInizio && inizio <= p.DataFine
                          || fine >= p.DataInizio && fine <= p.DataFine
                          || inizio <= p.DataInizio && fine >= p.DataInizio
                          || inizio <= p.DataFine && fine >= p.DataFine
                          ))
                {
                    // The bounds are inclusive, so a request from 08:00 to 09:00 against an
                    // existing one from 09:00 to 10:00 still asks this question.
                    confermato = await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_ConfermaIntersezionePermessi"));
                    if (!confermato) return; // non ha confermato
                }

                // The position is optional; a null result leaves latitude and longitude null.
                var posizioneCorrente = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();

                // TipoPermessoSelezionato must be set here, since its Id is read directly.
                var richiesta = new ModelProject.Bidirezionalita.RichiestaPermessoOperatore
                {
                    Titolo = Oggetto,
                    Descrizione = Descrizione,
                    TipoPermesso = TipoPermessoSelezionato.Id,
                    Origine = TicketEnumerazioni.OrigineTicket.DaApp,
                    Latitudine = posizioneCorrente?.Latitudine,
                    Longitudine = posizioneCorrente?.Longitudine,
                    DataInizio = inizio,
                    DataFine = fine
                };
                // The request is built only after both confirmations and the position lookup, so a
                // cancelled dialog sends nothing.
                var esito = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.RichiediPermessoOperatore(richiesta);
                // The server replies with "OK" on success, null when unreachable, and any other
                // string is a generic error.
                switch (esito)
                {
                    case "OK":
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Permessi_MessaggioRichiestaCompletata"));
                        // GoBack runs only on success, after the success message has been awaited.
                        await GoBack();
                        break;
                    case null:
                        await ShowInternetAssente();
                        break;
                    default:
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception from the dialogs, the dates, the position lookup or the repository
                // ends here with the same generic message as a non-OK reply.
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
            }
        }
    }
}
