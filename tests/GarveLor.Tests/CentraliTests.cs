/*
 * Drives the headless app through the panel list, a panel's tabbed page, its event history, the
 * buffer of all panels' events and an event's detail, then checks both what the pages show and
 * what the test server recorded. Each test starts the app with AppInProva.AvviaAsync and waits on
 * view-model state with AppInProva.Attendi. Page and view-model access goes through Ui.RunAsync.
 * Server-side data in prova.Stato is read or changed only under its Blocco lock. The helpers build
 * on each other: ListaCentrali yields the list that ApriCentrale taps, and Eventi waits on the tab
 * that ApriCentrale opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Evento;
using GarveLor.Pages.Expand.UtilVideo;
using GarveLor.Pages.Login;
using GarveLor.Pages.Menu;
using GarveLor.Pages.Root;
using GarveLor.ViewModels;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Centrali.Eventi;
using ModelProject;
using Xamarin.Forms;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J5–J9: panels, their tabs, event history, the global buffer, an event's detail.</summary>
    public class CentraliTests
    {
        /// <summary>
        /// Id of the technical alarm that J9 opens by IdStoricoEvento and then looks for among the
        /// server's closed alarms.
        /// </summary>
        private static readonly Guid Evento6 = Guid.Parse("e0000000-0000-4000-8000-000000000006");

        /// <summary>The page on top of the visible menu entry's navigation.</summary>
        private static Page Cima() => Application.Current.MainPage is RootPage radice && radice.Detail != null
            ? radice.Detail.Navigation.NavigationStack.LastOrDefault() : null;

        /// <summary>Taps the row of a list, as a finger does.</summary>
        private static Task Tocca(ListView lista, object riga) => Ui.RunAsync(() =>
            ((IListViewController)lista).NotifyRowTapped(lista.ItemsSource.Cast<object>().ToList().IndexOf(riga), null));

        /// <summary>The panel list once loaded, with its view model.</summary>
        private static async Task<(ListCentralePage, ListCentraliViewModel)> ListaCentrali(int quante)
        {
            // Waits until the panel list is the visible page before its binding context is read.
            var pagina = await AppInProva.AttendiPagina<ListCentralePage>();
            // BindingContext is read through Ui.RunAsync, like every other page access here.
            var vm = await Ui.RunAsync(() => (ListCentraliViewModel)pagina.BindingContext);
            // Centrali is null until the first load, so ?. keeps the wait false instead of
            // throwing; the count tells a full load apart, 3 for the operator and 2 for a client.
            await AppInProva.Attendi(() => vm.Centrali?.Count == quante);
            return (pagina, vm);
        }

        /// <summary>Taps the panel with that number in the list and waits for its page.</summary>
        private static async Task<CentralePage> ApriCentrale(ListCentralePage pagina, ListCentraliViewModel vm, string numero)
        {
            // First throws if no loaded panel has that number, so the test fails here rather than
            // tapping nothing.
            var riga = await Ui.RunAsync(() => vm.Centrali.First(c => c.IdNumerico == numero));
            // The list is found by its XAML name, and the row is tapped through Tocca's index
            // lookup.
            await Tocca(pagina.FindByName<ListView>("Lista"), riga);
            // The tap pushes asynchronously, so the wait holds until a CentralePage is on top of
            // the navigation stack.
            await AppInProva.Attendi(() => Cima() is CentralePage);
            return await Ui.RunAsync(() => (CentralePage)Cima());
        }

        /// <summary>The event list of a page, once its first page of events is there.</summary>
        private static async Task<ListEventiViewModel> Eventi(Page pagina, int quanti)
        {
            // BindingContext may still be unset or Eventi still null, so both are tested; quanti
            // is the size of the first page of events, e.g. 5 for panel 1001 and 0 for 1002.
            await AppInProva.Attendi(() => pagina.BindingContext is ListEventiViewModel vm && vm.Eventi?.Count == quanti);
            return await Ui.RunAsync(() => (ListEventiViewModel)pagina.BindingContext);
        }

        /// <summary>
        /// NumeroEvento is nullable, and a null becomes 0 so the result compares as a plain int
        /// array.
        /// </summary>
        private static Task<int[]> Numeri(ListEventiViewModel vm) => Ui.RunAsync(() => vm.Eventi.Select(e => e.NumeroEvento ?? 0).ToArray());

        /// <summary>Scrolls the list to its last row, as the finger that brings it into view.</summary>
        private static Task ScorriInFondo(ListEventoPage pagina, ListEventiViewModel vm) => Ui.RunAsync(() =>
        {
            // The list is found by name so that its templated cells can be reached.
            var lista = pagina.FindByName<ListView>("Lista");
            // Raises the appearing event of the last templated cell, which the view model answers
            // by loading older events; in J7 the count then goes from 5 to 6.
            lista.SendCellAppearing(((ITemplatedItemsView<Cell>)lista).TemplatedItems[vm.Eventi.Count - 1]);
        });

        /// <summary>
        /// J5 logs in as operator, sees three panels, and types into the search bar, reading the
        /// filtered numbers after each text.
        /// </summary>
        [Fact]
        public async Task J5_ElencoECercaPerParoleDiNomeOId()
        {
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            var (pagina, vm) = await ListaCentrali(3);
            var ricerca = pagina.FindByName<SearchBar>("EntryRicerca");

            // Sets the search text on the UI thread, then returns the visible numbers sorted, so
            // the result does not depend on list order.
            async Task<string[]> Cerca(string testo)
            {
                await Ui.RunAsync(() => ricerca.Text = testo);
                return await Ui.RunAsync(() => vm.Centrali.Select(c => c.IdNumerico).OrderBy(n => n).ToArray());
            }

            // Every word must be found, case aside, in the name or in the number.
            Assert.Equal(new[] { "1001", "1002" }, await Cerca("PANIFICIO"));
            // Two words with a double space between them: only panel 1002 matches both the name
            // word and the number.
            Assert.Equal(new[] { "1002" }, await Cerca("verdi  1002"));
            // A word is matched as part of the number, so "100" keeps all three panels.
            Assert.Equal(new[] { "1001", "1002", "1003" }, await Cerca("100"));
            // Both words must match the same panel, so together they leave nothing.
            Assert.Empty(await Cerca("ferri negozio"));
            // Empty text brings back the full list.
            Assert.Equal(3, (await Cerca("")).Length);
        }

        /// <summary>
        /// J6 removes two rights from the client on the server before logging in, then checks a
        /// refused panel and the tabs of an allowed one.
        /// </summary>
        [Fact]
        public async Task J6_SchedeSecondoIDirittiEContrattoNonValidoRifiutato()
        {
            var prova = await AppInProva.AvviaAsync();
            // Stato is shared with the test server, so it is changed under its lock.
            lock (prova.Stato.Blocco)
            {
                var cliente = prova.Stato.Utente(AppInProva.Cliente).Utente;
                cliente.PuoVisualizzareEventi = false;
                cliente.ComandiAbilitati = false;
            }
            // Login comes after the change, so the session starts with the reduced rights.
            await AppInProva.Accedi(AppInProva.Cliente, AppInProva.PasswordCliente);
            // The client sees only two panels.
            var (pagina, vm) = await ListaCentrali(2);

            // The answer is queued before the tap so the dialog that appears is closed at once.
            Ui.QueueAnswers("Ok");
            var riga = await Ui.RunAsync(() => vm.Centrali.First(c => c.IdNumerico == "1002"));
            await Tocca(pagina.FindByName<ListView>("Lista"), riga);
            // Opening panel 1002 raises the invalid-contract dialog, and the list stays on top.
            await AppInProva.AttendiDialogo("non possiede un contratto valido");
            Assert.IsType<ListCentralePage>(await Ui.RunAsync(Cima));

            var centrale = await ApriCentrale(pagina, vm, "1001");
            // The tab types in order; without the two rights only three remain, where an operator
            // gets five.
            var schede = await Ui.RunAsync(() => centrale.Children.Select(s => s.GetType()).ToArray());
            Assert.Equal(new[] { typeof(ListGruppoPage), typeof(ListSensorePage), typeof(ListExpandPage) }, schede);
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// J7 pages through a panel's history, adds events on the server, polls, and narrows by
        /// date.
        /// </summary>
        [Fact]
        public async Task J7_StoricoEventiPrimaPaginaPiuVecchiNuoviEPeriodo()
        {
            // The AppInProva is kept so that events can be added to its server state.
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            var (elenco, vmElenco) = await ListaCentrali(3);
            var centrale = await ApriCentrale(elenco, vmElenco, "1001");
            // An operator with every right sees all five tabs, the events first.
            Assert.Equal(5, await Ui.RunAsync(() => centrale.Children.Count));
            // The first tab is the event list.
            var pagina = (ListEventoPage)await Ui.RunAsync(() => centrale.Children[0]);

            // The first page holds the five newest events, highest number first.
            var vm = await Eventi(pagina, 5);
            Assert.Equal(new[] { 6, 5, 4, 3, 2 }, await Numeri(vm));

            // Scrolling to the bottom loads the remaining event 1, the oldest.
            await ScorriInFondo(pagina, vm);
            await AppInProva.Attendi(() => vm.Eventi.Count == 6);
            Assert.Equal(1, (await Numeri(vm)).Last());

            // Adds an event to panel 1001 on the server, under the lock, with its name,
            // description, type, label and colour.
            lock (prova.Stato.Blocco)
                prova.Stato.AggiungiEvento(prova.Stato.Centrali.First(c => c.Centrale.IdNumerico == "1001"),
                    "Allarme zona 1 Porta negozio", "Allarme intrusione", TipoAllarmeEvento.Allarme, "Allarme", "f44336");
            // What the page's 10 s timer runs.
            await Ui.RunAsync(() => vm.AggiornaTemporizzato());
            // The polled event is put at the head, so the count reaches 7 and row 0 is the new
            // alarm.
            await AppInProva.Attendi(() => vm.Eventi.Count == 7 && vm.Eventi[0].NomeEvento == "Allarme zona 1 Porta negozio");

            // Setting the date two days back reloads for that period, which holds only event 1.
            await Ui.RunAsync(() => pagina.FindByName<DatePicker>("PickerData").Date = DateTime.Today.AddDays(-2));
            await AppInProva.Attendi(() => vm.Eventi.Count == 1);
            Assert.Equal(new[] { 1 }, await Numeri(vm));

            // A panel with no events yet gets its first one at the next poll.
            await Ui.RunAsync(() => centrale.Navigation.PopAsync());
            // After the pop, the wait holds until the list holds all three panels again before the
            // next tap.
            await AppInProva.Attendi(() => vmElenco.Centrali?.Count == 3);
            var senzaEventi = await ApriCentrale(elenco, vmElenco, "1002");
            // Waits for an empty, non-null list of events for panel 1002.
            var vmVuoto = await Eventi(await Ui.RunAsync(() => senzaEventi.Children[0]), 0);
            lock (prova.Stato.Blocco)
                prova.Stato.AggiungiEvento(prova.Stato.Centrali.First(c => c.Centrale.IdNumerico == "1002"),
                    "Allarme zona 1 Ingresso", "Allarme intrusione", TipoAllarmeEvento.Allarme, "Allarme", "f44336");
            // The poll on an empty list still fetches the new event.
            await Ui.RunAsync(() => vmVuoto.AggiornaTemporizzato());
            await AppInProva.Attendi(() => vmVuoto.Eventi.Count == 1);
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// J8 opens the Buffer entry of the menu, which lists events of several panels together.
        /// </summary>
        [Fact]
        public async Task J8_BufferDegliEventiDiTutteLeCentrali()
        {
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Buffer);
            var pagina = await AppInProva.AttendiPagina<ListEventoPage>();
            // Event numbers belong to each panel, so the buffer's order does not follow them.
            var vm = await Eventi(pagina, 5);
            // The newest events of every panel, 1003's among 1001's.
            Assert.Equal(new[] { 8, 6, 9, 7, 5 }, await Numeri(vm));
        }

        /// <summary>
        /// J9 opens event 2 and uses its three media rows, then closes the technical alarm through
        /// its detail.
        /// </summary>
        [Fact]
        public async Task J9_DettaglioEventoMediaEChiusuraAllarmeTecnico()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            var (elenco, vmElenco) = await ListaCentrali(3);
            var centrale = await ApriCentrale(elenco, vmElenco, "1001");
            var eventi = (ListEventoPage)await Ui.RunAsync(() => centrale.Children[0]);
            var vmEventi = await Eventi(eventi, 5);

            // The alarm with a photo, a video and a link.
            await Tocca(eventi.FindByName<ListView>("Lista"), await Ui.RunAsync(() => vmEventi.Eventi.First(e => e.NumeroEvento == 2)));
            await AppInProva.Attendi(() => Cima() is EventoPage);
            var dettaglio = (EventoPage)await Ui.RunAsync(Cima);
            var vm = await Ui.RunAsync(() => (EventoViewModel)dettaglio.BindingContext);
            // Waits for the three info rows; the dictionary keys them by Tipo: 0 is the link, 1
            // the photo and 2 the video, as the taps below use them.
            await AppInProva.Attendi(() => vm.Info.Count == 3);
            var media = dettaglio.FindByName<ListView>("ListViewMenu");
            var info = await Ui.RunAsync(() => vm.Info.ToDictionary(i => i.Tipo));

            // The photo browser writes its output to the console, so Console.Out is captured for
            // the photo tap.
            var console = Console.Out;
            var scritto = new StringWriter();
            Console.SetOut(scritto);
            try
            {
                await Tocca(media, info[1]);
            }
            finally
            {
                // Restored in finally, so a failing tap does not leave later tests writing into
                // the StringWriter.
                Console.SetOut(console);
            }
            // The photo URL is built on the test server's host and media path.
            Assert.Contains("[PhotoBrowser] Foto ingresso: http://" + prova.Host + "/media/allarme_negozio.jpg", scritto.ToString());

            await Tocca(media, info[0]);
            // The link starts an Android activity; == true covers a null Data, where the
            // StartsWith call yields null.
            Assert.Contains(DeviceState.ActivitiesStarted, i => i.Data?.ToString().StartsWith("https://gestione.tecnosicura.example/procedure/verifica-allarmi") == true);

            await Tocca(media, info[2]);
            // Waits for the video page on top and its status label showing playback.
            await AppInProva.Attendi(() => Cima() is VideoPlayerOctanePage video && video.FindByName<Label>("EtichettaStato").Text == "In riproduzione");
            // Two pops remove the video page and then the detail, back to the panel.
            await Ui.RunAsync(() => dettaglio.Navigation.PopAsync());
            await Ui.RunAsync(() => dettaglio.Navigation.PopAsync());

            // Closing the technical alarm.
            await AppInProva.Attendi(() => Cima() is CentralePage);
            await Tocca(eventi.FindByName<ListView>("Lista"), await Ui.RunAsync(() => vmEventi.Eventi.First(e => e.IdStoricoEvento == Evento6)));
            // p != dettaglio keeps the detail left from before from matching the wait.
            await AppInProva.Attendi(() => Cima() is EventoPage p && p != dettaglio);
            var tecnico = await Ui.RunAsync(() => (EventoViewModel)Cima().BindingContext);
            // Queued for the success dialog that closing shows.
            Ui.QueueAnswers("Ok");
            // The closing comment is set before the command, which sends it to the server.
            await Ui.RunAsync(() => tecnico.CommentoChiudi = "Rete ripristinata");
            await AppInProva.Esegui(tecnico.ChiudiAllarme);
            await AppInProva.AttendiDialogo("Evento chiuso con successo");
            // The server recorded the closure of Evento6 with that comment.
            lock (prova.Stato.Blocco)
                Assert.Contains(prova.Stato.AllarmiChiusi, a => a.IdEvento == Evento6 && a.Commento == "Rete ripristinata");
            Assert.Empty(Ui.Errors);
        }
    }
}
