/*
 * Represents one command of a central unit, identified by IdCentrale, as an item that can be bound
 * in a list. The constructors copy text, keys, image and colour from a Comando. For a sensor,
 * output or sensor group they also take its name as Descrizione and its Id as Parametro. A tap
 * runs ExeTap. If the command has child Comandi, it opens a page for them. Otherwise it asks,
 * through dialogs the subclass supplies, for a confirmation or a code, sends the command through
 * the online repository and shows a message chosen from the reply string.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using ModelProject.Bidirezionalita;
using JalleNix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Centrali.Comandi
{
    public abstract class ComandoViewModelBase : ViewModelBase
    {
        private bool _loading;
        /// <summary>
        /// Plain auto-property: unlike Loading, assigning it raises no change notification.
        /// </summary>
        public string MessaggioPerUtente { get; set; }
        protected abstract Task<bool> ChiediConferma(string messaggio, string titolo);
        /// <summary>
        /// Asks for both a code and a username; ExeTap reads Ok, Codice and Username from the
        /// result.
        /// </summary>
        protected abstract Task<RisultatoRichiesta> MostraMessaggioDueRisposte(string messaggioCodiceCentrale, string messaggioUsernameCentrale, string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla);
        /// <summary>
        /// Asks for the code only; ExeTap reads Ok and Codice from the result.
        /// </summary>
        protected abstract Task<RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale, string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla);
        protected abstract Task ShowInternetAssente();
        protected abstract Task VaiAPaginaComando(ComandoViewModelBase comando);
        protected abstract Task MostraMessaggio(string titolo, string testo);
        /// <summary>
        /// Called from the constructor that takes a Comando, so an override runs before the derived
        /// class's constructor body and cannot rely on fields set there.
        /// </summary>
        protected abstract string GetImmagine(string nomeImmagine, string cartella);

        /// <summary>
        /// Every other constructor chains here. The empty Comandi list means a view model built
        /// only by this constructor counts as a leaf in ExeTap until children are added.
        /// </summary>
        protected ComandoViewModelBase(Guid idCentrale)
        {
            IdCentrale = idCentrale;
            Comandi = new List<ComandoViewModelBase>();
            // Tap passes the tapped item as its parameter; ExeTap executes that item, while its
            // Loading check reads this instance.
            Tap = new RelayCommand<ComandoViewModelBase>(ExeTap);
        }

        /// <summary>
        /// Private, so it is reached only through the three protected constructors below, which add
        /// the target's Descrizione and Parametro.
        /// </summary>
        private ComandoViewModelBase(Guid idCentrale, Comando comando) : this(idCentrale)
        {
            Nome = comando.Testo;
            TipoRichiestaCodice = comando.TipoRichiestaCodice;
            TipoElaborazione = comando.TipoElaborazione;
            // Null replaces the empty list set by the base constructor; ExeTap treats null like an
            // empty list, as a command to execute directly.
            Comandi = null;
            Chiave1 = comando.Tipo;
            // Chiave2 takes the Comando's Parametro, while this class's own Parametro is filled by
            // the chained constructors with the target's Id.
            Chiave2 = comando.Parametro;
            Immagine = GetImmagine(comando.Immagine, "Comandi");
            Colore = comando.Colore;
        }

        protected ComandoViewModelBase(Guid idCentrale, Comando comando, SensoreEsportato sensore) : this(idCentrale, comando)
        {
            Descrizione = sensore.Nome;
            // Id as a string; Esegui sends it together with Chiave1 and Chiave2.
            Parametro = sensore.Id.ToString();
        }

        protected ComandoViewModelBase(Guid idCentrale, Comando comando, UscitaEsportata uscita) : this(idCentrale, comando)
        {
            Descrizione = uscita.Nome;
            Parametro = uscita.Id.ToString();
        }

        protected ComandoViewModelBase(Guid idCentrale, Comando comando, GruppoSensoriEsportato gruppo) : this(idCentrale, comando)
        {
            Descrizione = gruppo.Nome;
            Parametro = gruppo.Id.ToString();
        }

        /// <summary>
        /// Sends this instance's keys with the entered code and username, the user's operator flag
        /// and the device identifier, which is null when ProviderDevice is null. ExeTap switches on
        /// the returned string and treats null as no connection.
        /// </summary>
        private async Task<string> Esegui(string codice, string usernameCodice)
        {
            return await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.EseguiComandoCentrale(CostantiApp.Utente.IsOperatore, IdCentrale, codice, Chiave2, Chiave1, Parametro, usernameCodice, TipoRichiestaCodice, TipoElaborazione, CostantiApp.UnitOfWork?.ProviderDevice?.IdentificativoTelefono);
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

        public Guid IdCentrale { get; set; }

        public int Chiave1 { get; set; }

        public string Chiave2 { get; set; }

        public string Parametro { get; set; }

        public string Nome { get; set; }
        public string Descrizione { get; set; }
        
        public string Immagine { get; set; }

        public string Colore { get; set; }

        public int TipoRichiestaCodice { get; set; }

        public int? TipoElaborazione { get; set; }

        /// <summary>
        /// Children of a grouping command; null or empty marks a command that is executed directly.
        /// </summary>
        public List<ComandoViewModelBase> Comandi { get; set; }

        public ICommand Tap { get; protected set; }

        protected async void ExeTap(ComandoViewModelBase comando)
        {
            if (comando.Comandi == null || !comando.Comandi.Any())
            {
                // Both start empty, so the confirmation-only path sends empty strings for code and
                // username.
                string codice = string.Empty;
                string username = string.Empty;
                string messaggio;

                // Checked before any dialog appears, so a tap is ignored while this instance's
                // send is in progress.
                if (Loading)
                    return;

                // A negative Chiave1 or the Nessuna request type needs only a yes/no confirmation.
                // A request type at or above UsernameEprefisso asks for username and code. Any
                // other type asks for the code alone. Example: Chiave1 = -1 goes to confirmation
                // even when its request type would ask for a code.
                if (comando.Chiave1 < 0 || comando.TipoRichiestaCodice == (int) TipoRichiestaPassword.Nessuna)
                {
                    if (!await ChiediConferma(CostantiApp.ResourceManager.GetString("Messaggio_EseguireComando"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione")))
                        return;
                }
                else if (comando.TipoRichiestaCodice >= (int) TipoRichiestaPassword.UsernameEprefisso)
                {
                    var risultato = await MostraMessaggioDueRisposte(CostantiApp.ResourceManager.GetString("Messaggio_CodiceCentrale"), 
                        CostantiApp.ResourceManager.GetString("Messaggio_UsernameCentrale"),
                        CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
                        CostantiApp.ResourceManager.GetString("Ok"),
                        CostantiApp.ResourceManager.GetString("Annulla"));
                    // Ok false means the dialog was cancelled; nothing is sent.
                    if (!risultato.Ok)
                        return;
                    username = risultato.Username;
                    codice = risultato.Codice;
                }
                else
                {
                    var risultato = await MostraMessaggioRisposta(CostantiApp.ResourceManager.GetString("Messaggio_CodiceCentrale"),
                        CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
                        CostantiApp.ResourceManager.GetString("Ok"),
                        CostantiApp.ResourceManager.GetString("Annulla"));
                    if (!risultato.Ok)
                        return;
                    codice = risultato.Codice;
                }

                // Loading is true only across the network call, so the UI can show progress and
                // repeated taps are dropped.
                Loading = true;
                messaggio = await comando.Esegui(codice, username);
                Loading = false;
                // Null means no connection. DONE reports success with the command name, OK reports
                // that the command was forwarded, COMM_ERROR shows the command error, and any
                // other reply is shown as it is under the attention title.
                if (messaggio == null)
                    await ShowInternetAssente();
                else
                {
                    switch (messaggio)
                    {
                        case "DONE":
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), "Comando " + comando.Nome + " eseguito correttamente!");
                            break;
                        case "OK":
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_ComandoInoltrato"));
                            break;
                        case "COMM_ERROR":
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreComandi"));
                            break;
                        default:
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), messaggio);
                            break;
                    }
                }
            }
            else
            {
                // Commands with children open their own page instead of being executed.
                await VaiAPaginaComando(comando);
            }
        }

        /// <summary>
        /// Returns Nome, so a list bound without a template shows the command text.
        /// </summary>
        public override string ToString() => Nome;

        /// <summary>
        /// Result of the code dialogs; Username is read only on the two-answer path.
        /// </summary>
        public class RisultatoRichiesta
        {
            public bool Ok { get; set; }
            public string Username { get; set; }
            public string Codice { get; set; }
        }
    }
}
