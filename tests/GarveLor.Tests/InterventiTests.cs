/*
 * Tests the intervention pages: the operator's own list and its closed view, the nearby list
 * filtered by GPS position and radius, an intervention's detail with its state changes, its
 * history and technicians, a participant's closing, and search. The opening helpers start the app,
 * reach a page through the menu or a row tap, and store the running AppInProva in the static
 * Prova, which tests copy right after the call. Elementi and Testi walk LogicalChildren depth
 * first to find buttons, editors, gesture views and label texts. Pulsante picks a toolbar command
 * by its icon file name. Server-side intervention data is read under prova.Stato.Blocco, and
 * AttendiStato waits until the page and the server agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Menu;
using GarveLor.ViewModels.Expand;
using GarveLor.ViewModels.Intereventi;
using ModelProject;
using CyroLio.Helpers;
using TicketEnumerazioni;
using Xamarin.Forms;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J27–J33: interventions, their states, history, technicians, participation.</summary>
    public class InterventiTests
    {
        /// <summary>
        /// Replaced by each call to ApriMieiInterventi or ApriInterventoDiLuca, so a test reads it
        /// right after the call that opened its page; the static works only because tests run one
        /// at a time.
        /// </summary>
        internal static AppInProva Prova;

        private static async Task<ListInterventoViewModel> ApriMieiInterventi()
        {
            // Starts a fresh app with the operator's login and keeps it in Prova for the caller.
            Prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            // Waits for any page other than the splash, i.e. for the login to finish, before using
            // the menu.
            await AppInProva.AttendiPagina<Page>(p => !(p is GarveLor.Pages.Login.SplashPage));
            await AppInProva.ApriMenu(MenuType.Assistenze);
            var pagina = await AppInProva.AttendiPagina<ListInterventoPage>();
            var vm = await Ui.RunAsync(() => (ListInterventoViewModel)pagina.BindingContext);
            // Interventi stays null until the first load.
            await AppInProva.Attendi(() => vm.Interventi != null);
            return vm;
        }

        /// <summary>
        /// J27 checks the open list, switches to closed interventions from the toolbar, and opens
        /// the calendar.
        /// </summary>
        [Fact]
        public async Task J27_MieiInterventiChiusiECalendario()
        {
            var vm = await ApriMieiInterventi();
            // VisiblePage is the list page that ApriMieiInterventi waited for.
            var pagina = (ListInterventoPage)Ui.VisiblePage;
            // Only INT-0001 is open and assigned to the operator.
            Assert.Equal(new[] { "INT-0001" }, await Ui.RunAsync(() => vm.Interventi.Select(i => i.CodiceIntervento).ToArray()));

            // Toolbar: the open/closed toggle, then the calendar.
            await AppInProva.Esegui(await Pulsante(pagina, "action_swap"));
            // The flag, the end of the refresh and the closed INT-0004 are all awaited, so the
            // assertion does not read the previous list.
            await AppInProva.Attendi(() => vm.VisualizzaChiusi && !vm.IsRefreshing && vm.Interventi.Any(i => i.CodiceIntervento == "INT-0004"));
            Assert.Equal("Interventi chiusi", await Ui.RunAsync(() => pagina.Title));

            await AppInProva.Esegui(await Pulsante(pagina, "action_calendar"));
            var calendario = await AppInProva.AttendiPagina<CollegaPage>();
            var cvm = await Ui.RunAsync(() => (CollegaPageViewModel)calendario.BindingContext);
            // Appointments is null until the calendar has loaded.
            await AppInProva.Attendi(() => cvm.Appointments != null);
            Assert.Contains(await Ui.RunAsync(() => cvm.InterventiCollega.ToList()), i => i.CodiceIntervento == "INT-0001");
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// J28 first gives the device a stale fix, then a fresh one in range, then widens the
        /// radius.
        /// </summary>
        [Fact]
        public async Task J28_InterventiViciniEntroIlRaggio()
        {
            // A GPS fix older than 20 minutes is no position.
            DeviceState.SetLocation("gps", 44.3536, 11.7147, timeUtc: DateTime.UtcNow.AddHours(-1));
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<Page>(p => !(p is GarveLor.Pages.Login.SplashPage));
            // Once as the list is made and once as it appears (the position is read at once).
            Ui.QueueAnswers("Ok", "Ok");
            await AppInProva.ApriMenu(MenuType.InterventiVicini);
            // Counts closed dialogs with that message; two are needed because the position is read
            // twice, and both queued Ok answers are used.
            await AppInProva.Attendi(() => Ui.Dialogs.Count(d => d.Message == "Impossibile rilevare la posizione, verifica che la localizzazione sia attiva" && !d.IsOpen) == 2);

            // In Imola, 5 km: the two open interventions there; 100 km takes in Bologna too.
            DeviceState.SetLocation("gps", 44.36, 11.71);
            // The page is already open; only its list was empty for lack of a position.
            var pagina = await AppInProva.AttendiPagina<ListInterventiViciniPage>();
            var vm = await Ui.RunAsync(() => (ListInterventiViciniViewModel)pagina.BindingContext);
            // Refresh reads the fresh fix set just above.
            await AppInProva.Esegui(vm.Refresh);
            // The count and IsRefreshing together make sure the reload has finished.
            await AppInProva.Attendi(() => vm.Interventi.Count > 0 && !vm.IsRefreshing);
            Assert.Equal(new[] { "INT-0001", "INT-0002" }, await Ui.RunAsync(() => vm.Interventi.Select(i => i.CodiceIntervento).OrderBy(c => c).ToArray()));
            // Setting the radius triggers a reload; at 100 the list grows to four interventions.
            await Ui.RunAsync(() => vm.DistanzaMassima = 100);
            await AppInProva.Attendi(() => vm.Interventi.Count == 4 && !vm.IsRefreshing);
            // The closed INT-0004 stays out even within range.
            Assert.DoesNotContain(await Ui.RunAsync(() => vm.Interventi.ToList()), i => i.CodiceIntervento == "INT-0004");
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Opens an intervention of the operator's own list, as a tap on it does.</summary>
        internal static async Task<(InterventoPage, InterventoViewModel)> ApriIntervento(string codice, bool chiusi = false)
        {
            // Starts the app and opens the own list, replacing Prova.
            var lista = await ApriMieiInterventi();
            // The list shows open interventions unless toggled, so a closed code needs the swap
            // button first.
            if (chiusi)
            {
                await AppInProva.Esegui(await Pulsante(Ui.VisiblePage, "action_swap"));
                // Waits for the toggle and for the code to be present before tapping its row.
                await AppInProva.Attendi(() => lista.VisualizzaChiusi && lista.Interventi.Any(i => i.CodiceIntervento == codice));
            }
            // VisiblePage is still the list page here.
            await ToccaRiga(Ui.VisiblePage, codice);
            // The tap pushes the detail; its view model is returned with it.
            var pagina = await AppInProva.AttendiPagina<InterventoPage>();
            return (pagina, await Ui.RunAsync(() => (InterventoViewModel)pagina.BindingContext));
        }

        /// <summary>Taps the list's row of that intervention, as the platform's renderer does.</summary>
        private static Task ToccaRiga(Page pagina, string codice) => Ui.RunAsync(() =>
        {
            // Single assumes exactly one ListView on the page.
            var lista = Elementi<ListView>(pagina).Single();
            // ItemsSource is read as InterventoEsportato rows to find the index of the code.
            var righe = ((IEnumerable<InterventoEsportato>)lista.ItemsSource).ToList();
            // The grouped overload is used with group 0; the row index is the code's position in
            // ItemsSource.
            lista.NotifyRowTapped(0, righe.FindIndex(i => i.CodiceIntervento == codice), null);
        });

        /// <summary>The texts of the page's labels, as the screen shows them.</summary>
        internal static Task<List<string>> Testi(Element elemento) => Ui.RunAsync(() =>
        {
            // Collects label texts in depth-first order over logical children, starting at the
            // element itself.
            var testi = new List<string>();
            void Leggi(Element e)
            {
                // Labels with null Text are skipped.
                if (e is Label l && l.Text != null)
                    testi.Add(l.Text);
                foreach (var figlio in ((IElementController)e).LogicalChildren)
                    Leggi(figlio);
            }
            Leggi(elemento);
            return testi;
        });

        /// <summary>The command of the toolbar button with that icon.</summary>
        internal static Task<System.Windows.Input.ICommand> Pulsante(Page pagina, string icona) =>
            Ui.RunAsync(() => pagina.ToolbarItems.First(t => ((FileImageSource)t.IconImageSource).File.Contains(icona)).Command);

        /// <summary>The text the page shows for a state (the app's own texts, EnumStatoIntervento_n).</summary>
        private static Task<string> StatoMostrato(StatoIntervento stato) => Ui.RunAsync(() => StringGetter.GetString(stato));

        /// <summary>
        /// J29 opens INT-0001, checks its title and shown state, then its panel and client pages
        /// from the toolbar.
        /// </summary>
        [Fact]
        public async Task J29_InterventoConLaSuaCentraleEIlSuoCliente()
        {
            var (pagina, vm) = await ApriIntervento("INT-0001");
            // Waits until both toolbar buttons, panel and client, are added before using them.
            await AppInProva.Attendi(() => pagina.ToolbarItems.Count == 2);
            Assert.Equal("Sostituzione batteria centrale", await Ui.RunAsync(() => vm.Titolo));
            // The state appears as the app's text for AssegnatoATecnico.
            Assert.Contains(await StatoMostrato(StatoIntervento.AssegnatoATecnico), await Testi(pagina));

            await AppInProva.Esegui(await Pulsante(pagina, "action_centrale"));
            // The panel opens as a tabbed page, so the wait matches one of its tabs and takes its
            // parent.
            var centrale = (Page)(await AppInProva.AttendiPagina<Page>(p => p.Parent is GarveLor.Pages.Centrali.CentralePage)).Parent;
            // The Guid is compared through its string form.
            Assert.Equal("ce000000-0000-4000-8000-000000001001", await Ui.RunAsync(() => ((GarveLor.ViewModels.Centrali.CentraleViewModel)centrale.BindingContext).IdCentrale.ToString()));
            // Pops the panel so that the intervention page is on top again.
            await Ui.RunAsync(() => centrale.Navigation.PopAsync());

            await AppInProva.Esegui(await Pulsante(pagina, "action_cliente"));
            // The client page is reached the same way, through a tab whose parent is ClientePage.
            var cliente = await AppInProva.AttendiPagina<Page>(p => p.Parent is GarveLor.Pages.Clienti.ClientePage);
            // The title joins the client number and name.
            Assert.Equal("101 • Panificio Verdi", await Ui.RunAsync(() => ((Page)cliente.Parent).Title));
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Taps the page's button with that text; it must be enabled.</summary>
        internal static Task Tocca(Page pagina, string testo) => Ui.RunAsync(() =>
        {
            // Single expects exactly one button with that text on the page.
            var pulsante = Elementi<Button>(pagina).Single(b => b.Text == testo);
            // SendClicked fires even on a disabled button, so the enabled state is asserted first.
            Assert.True(pulsante.IsEnabled, testo + " disabled");
            ((IButtonController)pulsante).SendClicked();
        });

        /// <summary>
        /// Reads whether the single button with that text is enabled, without tapping it.
        /// </summary>
        private static Task<bool> Abilitato(Page pagina, string testo) => Ui.RunAsync(() => Elementi<Button>(pagina).Single(b => b.Text == testo).IsEnabled);

        /// <summary>
        /// Collects every element of type T in pre-order, the root included; ToccaGesto relies on
        /// this order.
        /// </summary>
        internal static List<T> Elementi<T>(Element elemento) where T : Element
        {
            var trovati = new List<T>();
            if (elemento is T t)
                trovati.Add(t);
            foreach (var figlio in ((IElementController)elemento).LogicalChildren)
                trovati.AddRange(Elementi<T>(figlio));
            return trovati;
        }

        /// <summary>
        /// Reads the server's state for a code under the lock; Single throws if the code is missing
        /// or repeated.
        /// </summary>
        private static StatoIntervento StatoServer(AppInProva prova, string codice)
        {
            lock (prova.Stato.Blocco)
                return prova.Stato.Interventi.Single(i => i.Intervento.CodiceIntervento == codice).Intervento.StatoIntervento;
        }

        /// <summary>Waits until the page and the server both hold the state, and the page shows it.</summary>
        private static async Task AttendiStato(AppInProva prova, Page pagina, InterventoViewModel vm, StatoIntervento stato)
        {
            // The server side is read for INT-0001 only, so only that intervention's tests use
            // this wait.
            await AppInProva.Attendi(() => vm.StatoIntervento == stato && StatoServer(prova, "INT-0001") == stato);
            // The page must also show the state's text among its labels.
            Assert.Contains(await StatoMostrato(stato), await Testi(pagina));
        }

        /// <summary>Writes the note on the suspend/unload page and confirms it from its toolbar.</summary>
        private static async Task ConfermaNote(string note)
        {
            // The note page is SospendiView, used both to suspend and to unload.
            var vista = await AppInProva.AttendiPagina<SospendiView>();
            await Ui.RunAsync(() =>
            {
                // The page holds a single Editor; its first toolbar item confirms.
                Elementi<Editor>(vista).Single().Text = note;
                ((IMenuItemController)vista.ToolbarItems[0]).Activate();
            });
            // Confirming returns to the intervention page.
            await AppInProva.AttendiPagina<InterventoPage>();
        }

        /// <summary>
        /// J30 walks INT-0001 through unload, take charge, start, suspend, restart and conclude,
        /// checking page and server after each step.
        /// </summary>
        [Fact]
        public async Task J30_CambiDiStatoDelResponsabile()
        {
            var (pagina, vm) = await ApriIntervento("INT-0001");
            var prova = Prova;

            // Assigned: unload it, with a note, and it is nobody's.
            Ui.QueueAnswers("Ok");
            // Unloading asks for a note, then the server reopens the intervention.
            await Tocca(pagina, "Scarica Intervento");
            await ConfermaNote("Manca la batteria di ricambio");
            await AttendiStato(prova, pagina, vm, StatoIntervento.Aperto);
            // On the server, unloading clears the assigned operator and adds the note as the last
            // update.
            lock (prova.Stato.Blocco)
            {
                var i = prova.Stato.Interventi.Single(x => x.Intervento.CodiceIntervento == "INT-0001");
                Assert.Null(i.Intervento.IdOperatoreAssegnato);
                Assert.Equal("Manca la batteria di ricambio", i.Aggiornamenti.Last().Messaggio);
            }

            // The server offers it to him as responsible again.
            Ui.QueueAnswers("Ok");
            // Taking charge again makes the operator responsible, with state PresoInCarico.
            await Tocca(pagina, "Prendi in carico");
            await AttendiStato(prova, pagina, vm, StatoIntervento.PresoInCarico);
            // The page shows the server's name of the responsible.
            Assert.Equal("Mario Rossi", await Ui.RunAsync(() => vm.OperatoreAssegnato));

            // "y" confirms the start and "Ok" closes the result.
            Ui.QueueAnswers("y", "Ok");
            await Tocca(pagina, "Inizia intervento");
            await AttendiStato(prova, pagina, vm, StatoIntervento.InCorso);
            // Start stays disabled while the intervention is in progress.
            Assert.False(await Abilitato(pagina, "Inizia intervento"));

            // Suspending goes through the same note page.
            Ui.QueueAnswers("Ok");
            await Tocca(pagina, "Sospendi intervento");
            await ConfermaNote("Cliente assente");
            await AttendiStato(prova, pagina, vm, StatoIntervento.Sospeso);

            // Starting again from Sospeso returns it to InCorso.
            Ui.QueueAnswers("y", "Ok");
            await Tocca(pagina, "Inizia intervento");
            await AttendiStato(prova, pagina, vm, StatoIntervento.InCorso);

            // Concluded; no report now, then "Compila una relazione" opens the report.
            Ui.QueueAnswers("y", "Ok", "n");
            // The queue answers the confirmation, the result, and then "n" to the report question.
            await Tocca(pagina, "Concludi intervento");
            await AttendiStato(prova, pagina, vm, StatoIntervento.Concluso);
            // The report question is the dialog with that text; the wait for it to close makes
            // sure "n" was used.
            var domanda = await AppInProva.AttendiDialogo("Compila almeno la nota");
            await AppInProva.Attendi(() => !domanda.IsOpen);
            // Conclude is disabled once concluded, while the report button still works.
            Assert.False(await Abilitato(pagina, "Concludi intervento"));
            await Tocca(pagina, "Compila una relazione");
            // The report opens at the choice of articles.
            await AppInProva.AttendiPagina<ScegliArticoliView>();
            Assert.Empty(Ui.Errors);
        }

        /// <summary>The views of the page with a tap gesture, in the page's order: address, technicians, last update.</summary>
        private static Task ToccaGesto(Page pagina, int indice) => Ui.RunAsync(() =>
        {
            // ElementAt throws if fewer gesture views exist; each such view is expected to hold
            // exactly one tap recognizer.
            var vista = Elementi<View>(pagina).Where(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).ElementAt(indice);
            vista.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);
        });

        /// <summary>
        /// J31 opens INT-0001's history through the third gesture view.
        /// </summary>
        [Fact]
        public async Task J31_StoricoDegliAggiornamenti()
        {
            var (pagina, _) = await ApriIntervento("INT-0001");
            await ToccaGesto(pagina, 2);
            var storico = await AppInProva.AttendiPagina<AggiornamentiInterventoPage>();
            var vm = await Ui.RunAsync(() => (AggiornamentiInterventoViewModel)storico.BindingContext);
            await AppInProva.Attendi(() => vm.Aggiornamenti != null);
            // The updates are listed from the opening to the assignment.
            Assert.Equal(new[] { "Intervento aperto su segnalazione batteria bassa", "Assegnato a Mario Rossi" },
                await Ui.RunAsync(() => vm.Aggiornamenti.Select(a => a.Messaggio).ToArray()));
            // The history page takes the intervention's title.
            Assert.Equal("Sostituzione batteria centrale", await Ui.RunAsync(() => storico.Title));
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Opens INT-0003 (Luca Bianchi's, in progress, one of two technicians) from the nearby list.</summary>
        private static async Task<(InterventoPage, InterventoViewModel)> ApriInterventoDiLuca()
        {
            // The fix is set before the start so the nearby list has a fresh position at its first
            // load.
            DeviceState.SetLocation("gps", 44.49, 11.33);
            // Replaces Prova with the new app.
            Prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<Page>(p => !(p is GarveLor.Pages.Login.SplashPage));
            await AppInProva.ApriMenu(MenuType.InterventiVicini);
            var vicini = await AppInProva.AttendiPagina<ListInterventiViciniPage>();
            var lista = await Ui.RunAsync(() => (ListInterventiViciniViewModel)vicini.BindingContext);
            // Waits until INT-0003 is in the nearby list before tapping its row.
            await AppInProva.Attendi(() => lista.Interventi.Any(i => i.CodiceIntervento == "INT-0003"));
            await ToccaRiga(vicini, "INT-0003");
            var pagina = await AppInProva.AttendiPagina<InterventoPage>();
            return (pagina, await Ui.RunAsync(() => (InterventoViewModel)pagina.BindingContext));
        }

        /// <summary>
        /// J32 opens the technicians page from the second gesture view of INT-0003.
        /// </summary>
        [Fact]
        public async Task J32_TecniciDellIntervento()
        {
            var (pagina, _) = await ApriInterventoDiLuca();
            await ToccaGesto(pagina, 1);
            var tecnici = await AppInProva.AttendiPagina<TecniciInterventoPage>();
            var testi = await Testi(tecnici);
            Assert.Contains("Luca Bianchi", testi);
            // The view model's technician list holds exactly one name, the one also shown in a
            // label.
            Assert.Equal(new[] { "Luca Bianchi" }, await Ui.RunAsync(() => ((InterventoViewModel)tecnici.BindingContext).Tecnici.Select(t => t.Nome).ToArray()));
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// J33 joins INT-0003 as a participant, starts, then closes only the operator's own part.
        /// </summary>
        [Fact]
        public async Task J33_PartecipazioneChiusa()
        {
            var (pagina, vm) = await ApriInterventoDiLuca();
            var prova = Prova;
            // Reads the server's entry for that operator under the lock each time; null if the
            // operator is not among the technicians.
            OperatoreInterventoEsportato Mario()
            {
                lock (prova.Stato.Blocco)
                    return prova.Stato.Interventi.Single(i => i.Intervento.CodiceIntervento == "INT-0003").Intervento.OperatoriIntervento
                        .FirstOrDefault(o => o.Nome == "Mario Rossi");
            }

            // Luca is responsible: the server lets Mario join as a participant only.
            await Tocca(pagina, "Prendi in carico");
            // Taking charge sets OperatoreIntervento, the operator's own participation.
            await AppInProva.Attendi(() => vm.OperatoreIntervento != null);
            // "y" confirms the start of the operator's own part.
            Ui.QueueAnswers("y");
            await Tocca(pagina, "Inizia intervento");
            // The operator's own state becomes InCorso, while the responsible stays the other
            // technician.
            await AppInProva.Attendi(() => vm.OperatoreIntervento?.StatoTecnico == StatoIntervento.InCorso);
            Assert.Equal("Luca Bianchi", await Ui.RunAsync(() => vm.OperatoreAssegnato));

            // As participant, concluding opens the closing page for the participant.
            await Tocca(pagina, "Concludi intervento");
            var fine = await AppInProva.AttendiPagina<FinePartecipanteInterventoPage>();
            var fvm = await Ui.RunAsync(() => (FinePartecipanteInterventoViewModel)fine.BindingContext);
            // Picks the distance computed from the base before confirming.
            await Ui.RunAsync(() => fvm.DistanzaSelezionata = fvm.Distanze.Single(d => d.Id == CalcolaDistanza.DaSede));
            Ui.QueueAnswers("y", "Ok");
            // "y" confirms and "Ok" closes the result; the page then goes back to the
            // intervention.
            await Ui.RunAsync(() => ((IMenuItemController)fine.ToolbarItems[0]).Activate());
            await AppInProva.AttendiPagina<InterventoPage>();
            await AppInProva.Attendi(() => vm.OperatoreIntervento?.StatoTecnico == StatoIntervento.Chiuso);
            // On the server, the participant's part is closed with the chosen distance, while the
            // intervention itself stays InCorso.
            Assert.Equal(StatoIntervento.Chiuso, Mario().StatoTecnico);
            Assert.Equal(CalcolaDistanza.DaSede, Mario().CalcolaDistanza);
            Assert.Equal(StatoIntervento.InCorso, StatoServer(prova, "INT-0003"));
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// RicercaInterventiPerParole opens the shop panel's own intervention list and searches it
        /// word by word.
        /// </summary>
        [Fact]
        public async Task RicercaInterventiPerParole()
        {
            // The shop panel's interventions: INT-0001 (battery), INT-0002 (door sensor), INT-0004 (camera), client 101.
            var (prova, centrale) = await ComandiTests.ApriCentrale(ComandiTests.Negozio);
            await ComandiTests.ApriAltro(centrale, "Interventi");
            var pagina = await AppInProva.AttendiPagina<ListInterventoPage>();
            var vm = await Ui.RunAsync(() => (ListInterventoViewModel)pagina.BindingContext);
            // The panel has three interventions.
            await AppInProva.Attendi(() => vm.Interventi?.Count == 3);
            // The page holds a single search bar.
            var ricerca = await Ui.RunAsync(() => Elementi<SearchBar>(pagina).Single());
            async Task<string[]> Cerca(string testo)
            {
                await Ui.RunAsync(() => ricerca.Text = testo);
                return await Ui.RunAsync(() => vm.Interventi.Select(i => i.CodiceIntervento).OrderBy(c => c).ToArray());
            }
            // Title, code and description whatever the case; every word must match; client number.
            Assert.Equal(new[] { "INT-0001" }, await Cerca("BATTERIA"));
            // The code matches whatever the case.
            Assert.Equal(new[] { "INT-0004" }, await Cerca("int-0004"));
            // Both words are found in INT-0001's description.
            Assert.Equal(new[] { "INT-0001" }, await Cerca("12v 7AH"));
            // Runs of spaces between words do not change the match.
            Assert.Equal(new[] { "INT-0002" }, await Cerca("porta   sensore"));
            // Each word exists, but in different interventions, so none matches both.
            Assert.Empty(await Cerca("batteria telecamera"));
            // The client number matches all three.
            Assert.Equal(new[] { "INT-0001", "INT-0002", "INT-0004" }, await Cerca("101"));
            // Blank text brings back the full list.
            Assert.Equal(3, (await Cerca(" ")).Length);

            // A search after a reload that got no answer keeps the list shown.
            lock (prova.Stato.Blocco)
                prova.Stato.UsernameSessione = null;
            // Clearing the server's session makes the reload fail with the no-connection dialog,
            // answered by this Ok.
            Ui.QueueAnswers("Ok");
            await Ui.RunAsync(() => vm.Refresh.Execute(null));
            await AppInProva.AttendiDialogo("Nessuna connessione");
            // The test expects all three rows after the failed reload, not the single match
            // "batteria" gave before.
            Assert.Equal(3, (await Cerca("batteria")).Length);
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// RegoleDeiCambiDiStato checks that a closed intervention offers no change and that the
        /// server's refusals leave INT-0003 as it was.
        /// </summary>
        [Fact]
        public async Task RegoleDeiCambiDiStato()
        {
            // Closed: no state change is offered.
            var (chiuso, _) = await ApriIntervento("INT-0004", chiusi: true);
            // Each button is checked disabled, with its text as the failure message.
            foreach (var pulsante in new[] { "Prendi in carico", "Inizia intervento", "Sospendi intervento", "Scarica Intervento", "Concludi intervento", "Compila una relazione" })
                Assert.False(await Abilitato(chiuso, pulsante), pulsante);

            // Luca's, now with a full team: the page offers it, the server refuses it.
            var (pagina, vm) = await ApriInterventoDiLuca();
            // ApriInterventoDiLuca started a new app, so Prova now belongs to it.
            var prova = Prova;
            // Lowering the required technicians after the page is shown keeps the button enabled
            // while the server refuses the request.
            lock (prova.Stato.Blocco)
                prova.Stato.Interventi.Single(i => i.Intervento.CodiceIntervento == "INT-0003").Intervento.NumeroTecniciRichiesti = 1;
            Ui.QueueAnswers("Ok");
            await Tocca(pagina, "Prendi in carico");
            await AppInProva.AttendiDialogo("Attualmente non è possibile prendere in carico l'intervento");

            // Someone else's: suspending it asks first, and No leaves it as it is.
            Ui.QueueAnswers("n");
            await Tocca(pagina, "Sospendi intervento");
            // The note page comes first, then the ownership question.
            await ConfermaNote("Materiale mancante");
            var domanda = await AppInProva.AttendiDialogo("L'intervento non è tuo");
            await AppInProva.Attendi(() => !domanda.IsOpen);
            // After the refusal, the server's state is unchanged and the operator is not among its
            // technicians.
            Assert.Equal(StatoIntervento.InCorso, StatoServer(prova, "INT-0003"));
            lock (prova.Stato.Blocco)
                Assert.DoesNotContain(prova.Stato.Interventi.Single(i => i.Intervento.CodiceIntervento == "INT-0003").Intervento.OperatoriIntervento, o => o.Nome == "Mario Rossi");
            Assert.Empty(Ui.Errors);
        }
    }
}
