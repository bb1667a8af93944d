using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Headless;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Evento;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Expand.UtilVideo;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Tecnico;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Centrali.Eventi;
using GarveLor.ViewModels.Centrali.Utenti;
using GarveLor.ViewModels.Expand;
using GarveLor.ViewModels.Intereventi;
using GarveLor.ViewModels.Tecnico;
using ModelProject;
using Xamarin.Forms;
using Xunit;
using static GarveLor.Tests.ComandiTests;

namespace GarveLor.Tests
{
    /// <summary>J14–J26: tickets, interventions and the panel's Altro tab; a new panel.</summary>
    public class AltroCentraleTests
    {
        /// <summary>A 1×1 PNG.</summary>
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";

        /// <summary>
        /// Id of the panel that ApriCentrale(Negozio) opens. The asserts filter the shared server
        /// state by it, so it must match the id the server holds for that panel.
        /// </summary>
        private static Guid IdNegozio = Guid.Parse("ce000000-0000-4000-8000-000000001001");

        /// <summary>Intents the app started from now on.</summary>
        private static Func<Intent[]> IntentDaOra()
        {
            // The count is taken when IntentDaOra is called, not when the returned function runs.
            // Intents started earlier are skipped, and each later call returns every intent
            // started since then.
            int prima = DeviceState.ActivitiesStarted.Count;
            return () => DeviceState.ActivitiesStarted.Skip(prima).ToArray();
        }

        /// <summary>
        /// On the ticket page: adds a photo from the camera or the gallery through the attachments
        /// page, then comes back to the ticket page.
        /// </summary>
        private static async Task AggiungiFoto(AssistenzaCentralePage pagina, string foto, bool fotocamera)
        {
            var vm = await Ui.RunAsync(() => (AssistenzaViewModel)pagina.BindingContext);
            // The ticket page's second toolbar item opens its attachments page.
            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems[1].Command));
            var allegati = await AppInProva.AttendiPagina<AssistenzaCentraleAllegatiPage>();
            // The add command belongs to the ticket page's view model, not to the attachments
            // page.
            await AppInProva.Esegui(vm.ApriAggiungiAllegato);
            var aggiungi = await AppInProva.AttendiPagina<AssistenzaCentraleAggiungiAllegatoPage>();
            var avm = await Ui.RunAsync(() => (AssistenzaAggiungiAllegatoViewModel)aggiungi.BindingContext);
            // The queued answer is the file path that the camera or gallery picker returns. It
            // must be queued before the command runs.
            Ui.QueueAnswers(foto);
            await AppInProva.Esegui(fotocamera ? avm.ScattaFoto : avm.SfogliaGalleria);
            // Picking finishes asynchronously, so the test waits until Source holds that path
            // before naming and adding the photo.
            await AppInProva.Attendi(() => avm.Source == foto);
            await Ui.RunAsync(() => avm.Nome = "Foto");
            await AppInProva.Esegui(avm.Aggiungi);
            await AppInProva.AttendiPagina<AssistenzaCentraleAllegatiPage>();
            // Exactly one attachment is expected, so this helper may be called only once per
            // ticket.
            Assert.Single(await Ui.RunAsync(() => vm.Allegati.ToList()));
            // Pops the attachments page, so the caller is back on the ticket page when the helper
            // returns.
            await Ui.RunAsync(() => allegati.Navigation.PopAsync());
            await AppInProva.AttendiPagina<AssistenzaCentralePage>();
        }

        [Fact]
        public async Task J14_TicketPerCentraleEPerEventoConFoto()
        {
            var (prova, centrale) = await ApriCentrale(Negozio);
            string foto = Path.Combine(prova.Cartella, "foto.png");
            // A real file is written so that the picked path has bytes to read. The asserts later
            // compare the stored Base64 with the same constant.
            File.WriteAllBytes(foto, Convert.FromBase64String(Png));

            // Panel toolbar: CreaIntervento, ShowAssistenza.
            await AppInProva.Esegui(await Ui.RunAsync(() => centrale.ToolbarItems[1].Command));
            var pagina = await AppInProva.AttendiPagina<AssistenzaCentralePage>();
            var vm = await Ui.RunAsync(() => (AssistenzaViewModel)pagina.BindingContext);
            // Waits until the ticket types have loaded and one is selected before any field is
            // filled.
            await AppInProva.Attendi(() => vm.TipoSelezionato != null);
            await Ui.RunAsync(() => vm.Titolo = "Sirena guasta");
            Ui.QueueAnswers("Ok");
            // The first send has a title but no description and no photo, so it must be refused
            // with the fill-in message.
            await AppInProva.Esegui(vm.Invia);
            await AppInProva.AttendiDialogo("Compila tutti i campi");

            // The panel's ticket takes the photo from the camera. The event's ticket below uses
            // the gallery, so both picker paths are covered.
            await AggiungiFoto(pagina, foto, true);
            await Ui.RunAsync(() => vm.Descrizione = "La sirena esterna non suona");
            Ui.QueueAnswers("Ok");
            await AppInProva.Esegui(vm.Invia);
            await AppInProva.AttendiDialogo("Ticket aperto!");
            // Sent, the app goes back past the panel's page.
            await AppInProva.AttendiPagina<ListCentralePage>();

            // An event's ticket: Eventi tab, an event, its toolbar.
            await Tocca<CentraleListItem>(Ui.VisiblePage, c => c.Nome == Negozio);
            var eventi = await AppInProva.AttendiPagina<ListEventoPage>();
            var evm = await Ui.RunAsync(() => (ListEventiViewModel)eventi.BindingContext);
            // Waits for at least one event, since the first one is taken below.
            await AppInProva.Attendi(() => evm.Eventi != null && evm.Eventi.Any());
            var evento = await Ui.RunAsync(() => evm.Eventi.First());
            await Tocca<StoricoEventoEsportato>(eventi, e => e.IdStoricoEvento == evento.IdStoricoEvento);
            var paginaEvento = await AppInProva.AttendiPagina<EventoPage>();
            // The event page's first toolbar item opens a ticket tied to that event.
            await AppInProva.Esegui(await Ui.RunAsync(() => paginaEvento.ToolbarItems[0].Command));
            pagina = await AppInProva.AttendiPagina<AssistenzaCentralePage>();
            vm = await Ui.RunAsync(() => (AssistenzaViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.TipoSelezionato != null);
            await AggiungiFoto(pagina, foto, false);
            await Ui.RunAsync(() =>
            {
                vm.Titolo = "Verifica evento";
                vm.Descrizione = "Controllare l'evento";
            });
            Ui.QueueAnswers("Ok");
            await AppInProva.Esegui(vm.Invia);
            // Two closed "Ticket aperto!" dialogs are expected, the first ticket's and this one's.
            // Counting them tells this dialog apart from the earlier one.
            await AppInProva.Attendi(() => Ui.Dialogs.Count(d => d.Message == "Ticket aperto!" && !d.IsOpen) == 2);
            // A ticket sent from an event returns to the event list, not to the panel list as the
            // panel's ticket does.
            await AppInProva.Attendi(() => Ui.VisiblePage is ListEventoPage);

            // The server state is read under its lock, since the server may still be writing it.
            lock (prova.Stato.Blocco)
            {
                // The store may hold earlier tickets for this panel. The two newest are this
                // test's, in the order they were sent.
                var ticket = prova.Stato.Ticket.Where(t => t.IdCentrale == IdNegozio).TakeLast(2).ToList();
                Assert.Equal(new[] { "Sirena guasta", "Verifica evento" }, ticket.Select(t => t.Titolo));
                // The second ticket carries the event's name as its associated event.
                Assert.Equal(evento.NomeEvento, ticket[1].DescrizioneEventoAssociato);
                // Each ticket has exactly one attachment, and its Base64 equals the PNG written to
                // disk.
                Assert.All(ticket, t => Assert.Equal(Png, prova.Stato.AllegatiTicket[t.IdTicket].Single().Base64));
                // The extension comes from the picked file's name.
                Assert.Equal(".png", prova.Stato.AllegatiTicket[ticket[0].IdTicket].Single().Estensione);
            }
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J15_NuovoInterventoPerLaCentrale()
        {
            var (prova, centrale) = await ApriCentrale(Negozio);
            await AppInProva.Esegui(await Ui.RunAsync(() => centrale.ToolbarItems[0].Command));
            var pagina = await AppInProva.AttendiPagina<NuovoInterventoPage>();
            var vm = await Ui.RunAsync(() => (NuovoInterventoViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.TipoSelezionato != null);

            // The fields are checked after the confirmation.
            Ui.QueueAnswers("y", "Ok");
            // "y" confirms the creation and "Ok" closes the validation message that follows.
            await AppInProva.Esegui(vm.Crea);
            await AppInProva.AttendiDialogo("Compila tutti i campi");

            await Ui.RunAsync(() =>
            {
                vm.Titolo = "Batteria da sostituire";
                vm.Descrizione = "La centrale segnala batteria bassa";
            });
            Ui.QueueAnswers("y", "Ok");
            await AppInProva.Esegui(vm.Crea);
            await AppInProva.AttendiDialogo("Intervento creato con successo!");
            // A visible page whose parent is the panel page means one of the panel's tabs is shown
            // again.
            await AppInProva.Attendi(() => Ui.VisiblePage?.Parent == centrale);

            await ApriAltro(centrale, "Interventi");
            var lista = await AppInProva.AttendiPagina<ListInterventoPage>();
            var lvm = await Ui.RunAsync(() => (ListInterventoViewModel)lista.BindingContext);
            await AppInProva.Attendi(() => lvm.Interventi != null && lvm.Interventi.Any(i => i.Titolo == "Batteria da sostituire"));
            lock (prova.Stato.Blocco)
            {
                // Single fails if an intervention with this title was created twice in the same
                // state.
                var intervento = prova.Stato.Interventi.Single(i => i.Intervento.Titolo == "Batteria da sostituire").Intervento;
                Assert.Equal(IdNegozio, intervento.IdCentraleGuid);
                // The operator lookup can return null. The null-conditional turns a missing
                // operator into a failed equality instead of an exception.
                Assert.Equal("Mario Rossi", prova.Stato.Operatore(intervento.IdOperatoreAssegnato)?.Utente.NomeCognome);
            }
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J16_NavigatoreELinkDiGestione()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            // The start count is taken before either entry is used, so only these two intents are
            // counted.
            var intent = IntentDaOra();
            await ApriAltro(centrale, "Navigatore");
            // Each entry is awaited before the next is used. The intents' order then matches the
            // order the assert below expects.
            await AppInProva.Attendi(() => intent().Length == 1);
            await ApriAltro(centrale, "Gestione");
            await AppInProva.Attendi(() => intent().Length == 2);

            Assert.All(intent(), i => Assert.Equal(Intent.ActionView, i.Action));
            // The map link uses coordinates with six decimals and the panel name as its label,
            // with spaces written as '+'.
            Assert.Equal(new[] { "geo:44.353600,11.714700?q=44.353600,11.714700 (Panificio+Verdi+-+Negozio)", "https://gestione.tecnosicura.example/impianti/1001" },
                intent().Select(i => i.Data.ToString()));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J17_InfoAvanzateEAttrezzatura()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Info avanzate");
            var info = await AppInProva.AttendiPagina<InfoCentralePage>();
            var vm = await Ui.RunAsync(() => (CentraleViewModel)info.BindingContext);
            await AppInProva.Attendi(() => vm.Attrezzatura != null && vm.Attrezzatura.Any());
            // The sequence is compared in order, so the equipment must keep the order the server
            // returns.
            Assert.Equal(new[] { "Centrale AX-64", "Tastiera LCD", "Sirena esterna autoalimentata", "Comunicatore IP/GPRS", "Batteria 12V 7Ah" },
                await Ui.RunAsync(() => vm.Attrezzatura.ToArray()));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J18_UtentiDellaCentrale()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Utenti");
            var pagina = await AppInProva.AttendiPagina<ListUtentePage>();
            var vm = await Ui.RunAsync(() => (ListUtentiViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Utenti != null);
            // The users are compared in list order.
            Assert.Equal(new[] { "Giulia Verdi", "Marco Verdi", "Installatore" }, await Ui.RunAsync(() => vm.Utenti.Select(u => u.Nome).ToArray()));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J19_CambioCodiceDiUnUtente()
        {
            // An operator who may see sensitive data has the entry too.
            var (_, centraleOperatore) = await ApriCentrale(Negozio);
            await ApriAltro(centraleOperatore, "Cambia codici");
            await AppInProva.AttendiPagina<ListUtentePage>();

            // The same entry opened as the client gives the command-capable user list, with a
            // different view model type.
            var (prova, centrale) = await ApriCentrale(Negozio, AppInProva.Cliente, AppInProva.PasswordCliente);
            await ApriAltro(centrale, "Cambia codici");
            var pagina = await AppInProva.AttendiPagina<ListUtentePage>();
            var vm = await Ui.RunAsync(() => (ListUtentiComandiViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Utenti != null);

            // Old code, new code, new code again.
            Ui.QueueAnswers("9999", "4321", "4321", "Ok", "1234", "4321", "4322", "Ok", "1234", "4321", "4321", "Ok");
            await Tocca<UtenteComandiEsportato>(pagina, u => u.Nome == "Giulia Verdi");
            await AppInProva.AttendiDialogo("Il codice inserito non è valido");
            await Tocca<UtenteComandiEsportato>(pagina, u => u.Nome == "Giulia Verdi");
            await AppInProva.AttendiDialogo("I codici inseriti non corrispondono");
            await Tocca<UtenteComandiEsportato>(pagina, u => u.Nome == "Giulia Verdi");
            await AppInProva.AttendiDialogo("Il codice utente è statto cambiato con successo");
            // Only the third round changes the stored code; the first two leave it untouched.
            lock (prova.Stato.Blocco)
                Assert.Equal("4321", prova.Stato.Centrali.Single(c => c.Centrale.IdCentrale == IdNegozio).CodiciComandi.Single(k => k.Utente.Nome == "Giulia Verdi").Codice);
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J20_TelecamereEFlussoVideo()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Telecamere");
            var pagina = await AppInProva.AttendiPagina<ListTelecamerePage>();
            var vm = await Ui.RunAsync(() => (ListTelecamereViewModel)pagina.BindingContext);
            // Waits until both cameras are listed before tapping either.
            await AppInProva.Attendi(() => vm.Telecamere != null && vm.Telecamere.Count == 2);

            // "Ok" closes the message shown for the camera that has no stream address.
            Ui.QueueAnswers("Ok");
            await Tocca<TelecameraEsportata>(pagina, t => t.Nome == "Telecamera laboratorio");
            await AppInProva.AttendiDialogo("Indirizzo flusso video non disponibile al momento");
            await Tocca<TelecameraEsportata>(pagina, t => t.Nome == "Telecamera ingresso");
            var video = await AppInProva.AttendiPagina<VideoPlayerOctanePage>();
            // The player's title is the camera's name, and the status label shows it is playing.
            Assert.Equal(("Telecamera ingresso", "In riproduzione"), await Ui.RunAsync(() => (video.Title, video.FindByName<Label>("EtichettaStato").Text)));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J21_ContattiChiamataEMail()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Contatti");
            var pagina = await AppInProva.AttendiPagina<ContattiPage>();
            var vm = await Ui.RunAsync(() => (ListContattiViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Contatti != null && vm.Contatti.Count == 3);

            var intent = IntentDaOra();
            // Each contact action asks for confirmation first; one "y" is queued for each.
            Ui.QueueAnswers("y", "y");
            await Tocca<ContattoEsportato>(pagina, c => c.Tipo == (int)JalleNix.TipoContatto.Telefono);
            await AppInProva.Attendi(() => intent().Length == 1);
            await Tocca<ContattoEsportato>(pagina, c => c.Tipo == (int)JalleNix.TipoContatto.Email);
            await AppInProva.Attendi(() => intent().Length == 2);
            // The phone contact opens the dialer with ActionDial rather than placing the call. The
            // email contact opens a mailto link.
            Assert.Equal(new[] { (Intent.ActionDial, "tel:+39 333 9876543"), (Intent.ActionView, "mailto:giulia.verdi@panificioverdi.test") },
                intent().Select(i => (i.Action, i.Data.ToString())));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J22_Scadenze()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Scadenze");
            var pagina = await AppInProva.AttendiPagina<ListScadenzeCentralePage>();
            var vm = await Ui.RunAsync(() => (ListScadenzeViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Scadenze != null);
            // The deadlines are compared in list order.
            Assert.Equal(new[] { "Verifica sirene", "Manutenzione semestrale", "Sostituzione batteria" }, await Ui.RunAsync(() => vm.Scadenze.Select(s => s.Nome).ToArray()));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J23_AggiungiNota()
        {
            var (prova, centrale) = await ApriCentrale(Negozio);
            // The prompt opens while the entry runs, so the note text and the closing "Ok" are
            // queued before ApriAltro.
            Ui.QueueAnswers("Cane in giardino", "Ok");
            var vm = await ApriAltro(centrale, "Aggiungi nota");
            await AppInProva.AttendiDialogo("Nota aggiunta!");

            // The new note is appended on its own line after the existing one.
            const string note = "Chiavi presso la vicina tabaccheria.\nCane in giardino";
            Assert.Equal(note, await Ui.RunAsync(() => vm.Note));
            // The panel's info page shows the note the server returned.
            await ApriAltro(centrale, "Info avanzate");
            var info = await AppInProva.AttendiPagina<InfoCentralePage>();
            Assert.Equal(note, await Ui.RunAsync(() => ((CentraleViewModel)info.BindingContext).Note));
            lock (prova.Stato.Blocco)
                Assert.Equal(note, prova.Stato.Centrali.Single(c => c.Centrale.IdCentrale == IdNegozio).Centrale.Note.Replace("\r\n", "\n"));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J24_TestPortaDiComunicazione()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Testa porte");
            var pagina = await AppInProva.AttendiPagina<InfoTestPortPage>();
            var vm = await Ui.RunAsync(() => (TestaPerifericaComunicazioneViewModel)pagina.BindingContext);
            // A message with loading finished means the port test has completed.
            await AppInProva.Attendi(() => vm.Messaggio != null && !vm.Loading);
            Assert.Equal((true, 10001, "10.20.30.41", "Comunicazione con la centrale riuscita"),
                await Ui.RunAsync(() => (vm.Riuscito, vm.Porta, vm.Indirizzo, vm.Messaggio)));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J25_ImpostaPerifericaDiComunicazione()
        {
            var (prova, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Imposta periferica");
            var pagina = await AppInProva.AttendiPagina<ImpostaPerifericaView>();
            var vm = await Ui.RunAsync(() => (ImpostaPerifericaViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.TipiPerifericaComunicazione != null && !vm.Loading);
            // The current model and link type are preselected from the server's data.
            Assert.Equal(("AX-64", "IP"), await Ui.RunAsync(() => (vm.ModelloSelezionato.Nome, vm.TipoPerifericaComunicazioneSelezionata.Nome)));

            await Ui.RunAsync(() =>
            {
                vm.TipoPerifericaComunicazioneSelezionata = vm.TipiPerifericaComunicazione.First(t => t.Nome == "GPRS");
                vm.Imei = "356938035643810";
            });
            // Choosing GPRS fills the APN with a default value.
            Assert.Equal("internet", await Ui.RunAsync(() => vm.Apn));
            Ui.QueueAnswers("Ok");
            // The first toolbar item saves the settings.
            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems[0].Command));
            await AppInProva.AttendiDialogo("Ottimo");
            // After saving, the app returns to one of the panel's tabs.
            await AppInProva.Attendi(() => Ui.VisiblePage?.Parent == centrale);
            lock (prova.Stato.Blocco)
            {
                var negozio = prova.Stato.Centrali.Single(c => c.Centrale.IdCentrale == IdNegozio);
                Assert.Equal(("GPRS", "356938035643810", "internet"), (negozio.Centrale.PerifericaComunicazione, negozio.Periferica.Imei, negozio.Periferica.Apn));
            }
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J26_NuovaCentraleConClienteDallaLista()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            var lista = await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.Esegui(await Ui.RunAsync(() => lista.ToolbarItems[0].Command));
            var pagina = await AppInProva.AttendiPagina<AggiungiCentralePage>();
            var vm = await Ui.RunAsync(() => (AggiungiCentraleViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Clienti != null && !vm.Loading);

            // The client must be picked from the list, not left at the search placeholder.
            await Ui.RunAsync(() => vm.NomeCentrale = "Bar Sport");
            Ui.QueueAnswers("Ok");
            // The client box still holds only its placeholder, so sending must be refused.
            await AppInProva.Esegui(vm.InviaComando);
            await AppInProva.AttendiDialogo("Devi selezionare il cliente dalla lista!");

            var box = await Ui.RunAsync(() => pagina.FindByName<dotMorten.Xamarin.Forms.AutoSuggestBox>("autoSuggestBoxEmail"));
            // Typed text filters the clients but does not select one.
            await Ui.RunAsync(() => box.TypeText("ferri"));
            // The filter must leave exactly one client, otherwise Single throws.
            var ferri = await Ui.RunAsync(() => vm.ClientiFiltrati.Single());
            // Only choosing a suggestion sets ClienteSelezionato.
            await Ui.RunAsync(() => box.ChooseSuggestion(ferri));
            Assert.Equal(ferri, await Ui.RunAsync(() => vm.ClienteSelezionato));
            await Ui.RunAsync(() => vm.ModelloSelezionato = vm.Modelli.Single(m => m.Nome == "BX-128"));
            Ui.QueueAnswers("Ok");
            await AppInProva.Esegui(vm.InviaComando);
            await AppInProva.AttendiDialogo("Centrale creata con successo...");
            await AppInProva.AttendiPagina<ListCentralePage>();
            var lvm = await Ui.RunAsync(() => (ListCentraliViewModel)lista.BindingContext);
            await AppInProva.Attendi(() => lvm.Centrali.Any(c => c.Nome == "Bar Sport"));
            lock (prova.Stato.Blocco)
            {
                var barSport = prova.Stato.Centrali.Single(c => c.Centrale.Nome == "Bar Sport").Centrale;
                Assert.Equal(ferri.Id, barSport.IdCliente);
                // The chosen model's name and its id are both stored on the new panel.
                Assert.Equal(("BX-128", (int?)2), (barSport.Modello, barSport.IdModelloCentrale));
            }
            Assert.Empty(Ui.Errors);
        }
    }
}
