/*
 * Decodes a scanned QR string and acts on its numeric type: it opens a centrale, records a patrol
 * passage at a centrale, or opens an intervento. ScansioneRicevuta parses the text and calls one
 * of three Gestisci helpers. Each helper returns false only when the code matches nothing, so the
 * caller can show the not-found message. Subclasses supply navigation and message display. A flag
 * shared across calls drops any scan that arrives while another is still being handled.
 */
using ModelProject;
using CyroLio.ViewModelsBase.Centrali;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Interfacce;
using TicketEnumerazioni;

namespace CyroLio.ViewModelsBase
{
    public abstract class ScansioneQrCodeViewModelBase: GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Matches a literal prefix, then three decimal digits captured as tipo, a 'Z', and 32
        /// uppercase hex digits captured as codice. The pattern is not anchored, so the code may
        /// sit anywhere inside a longer scan. Lowercase hex does not match.
        /// </summary>
        private const string PatternDecodificaQr = "PSSZ(?<tipo>[0-9]{3})Z(?<codice>[A-F0-9]{32})";

        protected abstract Task NavigaACentrale(CentraleEsportata centrale);

        protected abstract void NavigaAdIntervento(InterventoEsportato intervento);

        protected abstract Task MostraMessaggio(string titolo, string testo);

        /// <summary>
        /// True while a scan is in progress. A second scan arriving during the awaits of the first
        /// is ignored.
        /// </summary>
        private bool _inUtilizzo;

        /// <summary>
        /// Every return statement yields true, including errors, unknown codes and ignored scans.
        /// </summary>
        public async Task<bool> ScansioneRicevuta(string scansione)
        {
            if (_inUtilizzo)
            {
                return true;
            }
            _inUtilizzo = true;
            try
            {
                Match match = Regex.Match(scansione, PatternDecodificaQr);
                if (!match.Success)
                {
                    await MostraMessaggio("Rilevato valore non valido", scansione);
                    return true;
                }
                // The group holds exactly three digits, so parsing always succeeds; for example,
                // "007" gives 7.
                Int32 tipo = Int32.Parse(match.Groups["tipo"].Value);
                // The 32-digit hex group is a valid Guid in its digits-only form.
                Guid codice = Guid.Parse(match.Groups["codice"].Value);
                // A number with no named TipologieQrcodePss member falls to the default branch.
                switch ((TipologieQrcodePss)tipo)
                {
                    case TipologieQrcodePss.Centrale:
                        if (await GestisciAperturaCentrale(codice))
                        {
                            return true;
                        }
                        else
                        {
                            await MostraMessaggio("Non trovata", $"Centrale {codice} non trovata");
                            return true;
                        }
                    case TipologieQrcodePss.Passaggio:
                        if (await GestisciPassaggioCentrale(codice))
                        {
                            return true;
                        }
                        else
                        {
                            await MostraMessaggio("Non trovata", $"Centrale {codice} non trovata");
                            return true;
                        }
                    case TipologieQrcodePss.Intervento:
                        if (await GestisciAperturaIntervento(codice))
                        {
                            return true;
                        }
                        else
                        {
                            await MostraMessaggio("Non trovato", $"Intervento {codice} non trovato");
                            return true;
                        }
                    // These types are accepted but trigger no action and no message.
                    case TipologieQrcodePss.Nessuno:
                    case TipologieQrcodePss.Ticket:
                        return true;
                    default:
                        await MostraMessaggio("Tipologia non supportata", scansione);
                        return true;
                }
            }
            #pragma warning disable CS0168 // The variable 'ex' is declared but never used
            catch (Exception ex)
            #pragma warning restore CS0168 // The variable 'ex' is declared but never used
            {
                // Exceptions from the lookups or handlers end here with a generic message that
                // shows the raw scan.
                MostraMessaggio("Errore nella gestione", scansione);
                return true;
            }
            finally
            {
                // Cleared on every exit so that the next scan is processed.
                _inUtilizzo = false;
            }
        }

        /// <summary>
        /// Gestisce l'apertura della centrale. NON gestisce l'eventuale errore di nessuna rilevazione con quel codice
        /// </summary>
        protected async Task<bool> GestisciAperturaCentrale(Guid codice)
        {
            // A null result means no match. Returning false lets ScansioneRicevuta report it.
            CentraleEsportata centrale = await ListCentraliViewModelBase.GetCentraleEsportata(codice);
            if (centrale != null)
            {
                NavigaACentrale(centrale);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever the centrale exists, even if saving fails, because the outcome is
        /// already shown here.
        /// </summary>
        protected async Task<bool> GestisciPassaggioCentrale(Guid codice)
        {
            CentraleEsportata centrale = await ListCentraliViewModelBase.GetCentraleEsportata(codice);
            if (centrale != null)
            {
                // A position is optional. Without one, the passage is still sent with null
                // latitude and longitude.
                PosizioneCorrente pc = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();
                EsitoPassaggioPattuglia esito;
                if (pc != null)
                {
                    esito = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.CreaPassaggioPattuglia(pc.Latitudine, pc.Longitudine, centrale.IdCentrale);
                }
                else
                {
                    esito = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.CreaPassaggioPattuglia(null, null, centrale.IdCentrale);
                }
                // A null result counts as a communication failure. A saved result shows the
                // server's message or a default text; otherwise Errore is shown.
                if (esito==null)
                {
                    MostraMessaggio("Errore", "Errore di comunicazione");
                }
                else if (esito.Salvato)
                {
                    MostraMessaggio("Passaggio", esito.Messaggio ?? "Il passaggio è stato registrato");
                }
                else
                {
                    MostraMessaggio("Errore", esito.Errore);
                }
                return true;
            }
            return false;
        }

        private async Task<bool> GestisciAperturaIntervento(Guid codice)
        {
            // Unlike the centrale lookups, interventi come from the online repository.
            InterventoEsportato intervento = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetIntervento(codice);
            if (intervento != null)
            {
                NavigaAdIntervento(intervento);
                return true;
            }
            return false;
        }

    }
}
