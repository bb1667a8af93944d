using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Expand;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Expand;
using GarveLor.ViewModels.Centrali.Gruppi;
using GarveLor.ViewModels.Centrali.Sensori;
using GarveLor.ViewModels.Expand;
using ModelProject;
using ModelProject.Bidirezionalita;
using Xamarin.Forms;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J10–J13: a panel's groups, sensors, outputs and commands.</summary>
    public class ComandiTests
    {
        /// <summary>
        /// Tests and Tocca match rows on these exact names, so the panel list must show them
        /// spelled exactly so.
        /// </summary>
        public const string Negozio = "Panificio Verdi - Negozio";
        public const string Studio = "Studio Dentistico Ferri";

        /// <summary>Signs in, taps the panel in the panel list and returns its page.</summary>
        internal static async Task<(AppInProva, CentralePage)> ApriCentrale(string nome, string utente = AppInProva.Operatore, string password = AppInProva.PasswordOperatore)
        {
            var prova = await AppInProva.AvviaAsync(utente, password);
            var lista = await AppInProva.AttendiPagina<ListCentralePage>();
            // Tocca keeps retrying until the list has loaded a matching row, so no separate wait
            // for the list is needed here.
            await Tocca<CentraleListItem>(lista, c => c.Nome == nome);
            // The visible page is the selected tab of the panel's page.
            await AppInProva.Attendi(() => Ui.VisiblePage?.Parent is CentralePage);
            // The cast holds because the wait above has already seen a CentralePage as the visible
            // page's parent.
            return (prova, await Ui.RunAsync(() => (CentralePage)Ui.VisiblePage.Parent));
        }

        /// <summary>Selects the panel's tab of type T.</summary>
        internal static async Task<T> ApriTab<T>(CentralePage centrale) where T : Page
        {
            // First() throws when the panel page has no tab of type T, so a missing tab fails at
            // once instead of timing out.
            await Ui.RunAsync(() => centrale.CurrentPage = centrale.Children.OfType<T>().First());
            // Waiting for T to be visible keeps callers from using the tab before the switch has
            // taken effect.
            return await AppInProva.AttendiPagina<T>();
        }

        /// <summary>Opens the Altro tab and taps its entry with that name.</summary>
        internal static async Task<ListExpandViewModel> ApriAltro(CentralePage centrale, string voce)
        {
            var altro = await ApriTab<ListExpandPage>(centrale);
            // The tab can be visible before its binding context is a ListExpandViewModel, so the
            // cast waits for it.
            await AppInProva.Attendi(() => altro.BindingContext is ListExpandViewModel);
            var vm = await Ui.RunAsync(() => (ListExpandViewModel)altro.BindingContext);
            // The list's view model is returned, not the page the tap opens; callers wait for that
            // page themselves.
            await Tocca<ExpandViewModel>(altro, e => e.Nome == voce);
            return vm;
        }

        /// <summary>
        /// Taps, as the platform's renderer does, the first row of the page's list "Lista" that
        /// matches, once the list shows one (looked up and tapped at once: lists reload).
        /// </summary>
        internal static Task Tocca<T>(Page pagina, Func<T, bool> scelta) => AppInProva.Attendi(() =>
        {
            var lista = pagina.FindByName<ListView>("Lista");
            // An unset ItemsSource counts as an empty list, so polling goes on instead of
            // throwing.
            var righe = lista.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // Rows of another type are skipped; FindIndex gives -1 when nothing matches.
            int indice = righe.FindIndex(r => r is T riga && scelta(riga));
            if (indice >= 0)
                lista.NotifyRowTapped(0, indice, null);
            // False keeps Attendi polling; it returns true only once a tap has been sent.
            return indice >= 0;
        });

        /// <summary>Taps, on a command page, the command with that name.</summary>
        private static Task ToccaComando(Page pagina, string nome) => Tocca<ComandoViewModelBase>(pagina, c => c.Nome == nome);

        [Fact]
        public async Task J10_GruppiEComandoDiGruppo()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            var tab = await ApriTab<ListGruppoPage>(centrale);
            var vm = await Ui.RunAsync(() => (ListGruppiViewModel)tab.BindingContext);
            await AppInProva.Attendi(() => vm.Gruppi != null);
            var negozio = await Ui.RunAsync(() => vm.Gruppi.First(g => g.Nome == "Negozio"));
            // "R" before the command; the later wait for "I" shows that the command changed it.
            Assert.Equal("R", negozio.Stato);

            await Tocca<GruppoSensoriEsportato>(tab, g => g.Nome == "Negozio");
            var comandi = await AppInProva.AttendiPagina<ListComandiPage>();
            // Answers are used in order, the code prompt first and then the result dialog. They
            // are queued before the tap so the prompt finds them.
            Ui.QueueAnswers("1234", "Ok");
            await ToccaComando(comandi, "Inserisci");
            await AppInProva.AttendiDialogo("Comando Inserisci eseguito correttamente!");

            // The groups list keeps its old state until it is popped back to and refreshed.
            await Ui.RunAsync(() => comandi.Navigation.PopAsync());
            await AppInProva.AttendiPagina<ListGruppoPage>();
            await AppInProva.Esegui(vm.Refresh);
            // This is a wait, not an immediate assert, because the new state only shows in the
            // reloaded list.
            await AppInProva.Attendi(() => vm.Gruppi.First(g => g.Nome == "Negozio").Stato == "I");
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J11_SensoriEComandoDiSensore()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            var tab = await ApriTab<ListSensorePage>(centrale);
            var vm = await Ui.RunAsync(() => (ListSensoriViewModel)tab.BindingContext);
            await AppInProva.Attendi(() => vm.Sensori != null && vm.Sensori.Any());
            var porta = await Ui.RunAsync(() => vm.Sensori.First(s => s.Nome == "Porta ingresso"));
            Assert.Equal("R", porta.Stato);

            await Tocca<SensoreEsportato>(tab, s => s.Nome == "Porta ingresso");
            var comandi = await AppInProva.AttendiPagina<ListComandiPage>();
            Ui.QueueAnswers("5678", "Ok");
            await ToccaComando(comandi, "Escludi sensore");
            await AppInProva.AttendiDialogo("Comando Escludi sensore eseguito correttamente!");

            await Ui.RunAsync(() => comandi.Navigation.PopAsync());
            await AppInProva.AttendiPagina<ListSensorePage>();
            await AppInProva.Esegui(vm.Refresh);
            // "S" after the exclusion, where it was "R" before.
            await AppInProva.Attendi(() => vm.Sensori.First(s => s.Nome == "Porta ingresso").Stato == "S");
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J12_ComandoDiCentraleConUsernameECodice()
        {
            var (prova, centrale) = await ApriCentrale(Studio);
            var tab = await ApriTab<ListComandiPage>(centrale);

            // Username and code (TipoRichiestaCodice 3): cancel at the code, a wrong code, the right one.
            Ui.QueueAnswers("Paolo Ferri", "<cancel>", "Paolo Ferri", "0000", "Ok", "Paolo Ferri", "1357", "Ok");
            await ToccaComando(tab, "Disinserimento totale");
            // Both prompts, username and code, were asked and none is left open: the cancel at the
            // code ends the command without a result dialog.
            await AppInProva.Attendi(() => Ui.Dialogs.Count(d => d.Kind == "prompt") == 2 && !Ui.Dialogs.Any(d => d.IsOpen));
            await ToccaComando(tab, "Disinserimento totale");
            // The wrong code "0000" brings up an error dialog, kept so its title can be checked
            // below.
            var errore = await AppInProva.AttendiDialogo("Codice errato");
            await ToccaComando(tab, "Disinserimento totale");
            await AppInProva.AttendiDialogo("Comando Disinserimento totale eseguito correttamente!");
            // Three taps with two prompts each gives 3 × 2 = 6, so the cancelled run asked for the
            // code too and no run asked for more.
            Assert.Equal(6, Ui.Dialogs.Count(d => d.Kind == "prompt"));
            Assert.Equal("Attenzione", errore.Title);

            var gruppi = await ApriTab<ListGruppoPage>(centrale);
            var vm = await Ui.RunAsync(() => (ListGruppiViewModel)gruppi.BindingContext);
            // Single() requires the Studio panel to have exactly one group; "R" once it is
            // disarmed.
            await AppInProva.Attendi(() => vm.Gruppi != null && vm.Gruppi.Single().Stato == "R");
            // The server's state is read under its lock, as every access in these tests is.
            lock (prova.Stato.Blocco)
                Assert.Single(prova.Stato.Eventi, e => e.NomeEvento == "Disinserimento totale" && e.DescrizioneCentrale == Studio);
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J13_UsciteEComandoDiUscita()
        {
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Utilità");
            var pagina = await AppInProva.AttendiPagina<ListUsciteView>();
            var vm = await Ui.RunAsync(() => (ListUsciteViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Uscite != null && vm.Uscite.Any());
            var sirena = await Ui.RunAsync(() => vm.Uscite.First(u => u.Nome == "Sirena esterna"));
            // "A" before the command, "E" after it.
            Assert.Equal("A", sirena.Stato);

            await Tocca<UscitaEsportata>(pagina, u => u.Nome == "Sirena esterna");
            var comandi = await AppInProva.AttendiPagina<ListComandiPage>();
            // Confirmation only (TipoRichiestaCodice 0).
            Ui.QueueAnswers("y", "Ok");
            await ToccaComando(comandi, "Attiva");
            await AppInProva.AttendiDialogo("Comando Attiva eseguito correttamente!");

            await Ui.RunAsync(() => comandi.Navigation.PopAsync());
            await AppInProva.AttendiPagina<ListUsciteView>();
            await AppInProva.Esegui(vm.Refresh);
            await AppInProva.Attendi(() => vm.Uscite.First(u => u.Nome == "Sirena esterna").Stato == "E");
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// Icon and colour the parser gives a group, sensor or output command by its kind, and by
        /// TipoImmagineComando when the kind is none it knows (SetComandoSconosciuto).
        /// </summary>
        [Theory]
        [InlineData("GRUPPOSENSORI", 3, 0, "comando_inserisci", "f44336")]
        [InlineData("GRUPPOSENSORI", 4, 0, "comando_disinserisci", "4caf50")]
        [InlineData("GRUPPOSENSORI", 8, 0, "comando_inserisci_parziale", "ff9800")]
        [InlineData("GRUPPOSENSORI", 9, 0, "comando_inserisci_istantaneo", "ff9800")]
        [InlineData("SENSORE", 6, 0, "comando_includi", "f44336")]
        [InlineData("SENSORE", 2, 0, "comando_escludi", "4caf50")]
        [InlineData("USCITA", 11, 0, "comando_attiva", "f44336")]
        [InlineData("USCITA", 12, 0, "comando_disattiva", "4caf50")]
        [InlineData("GRUPPOSENSORI", 10, 0, "comandi_gruppi", "ff9800")]
        [InlineData("SENSORE", 10, 0, "comandi_sensori", "ff9800")]
        [InlineData("USCITA", 10, 0, "comandi_uscite", "ff9800")]
        [InlineData("USCITA", 10, 1, "comandi_inserimento", "f44336")]
        [InlineData("USCITA", 10, 2, "comandi_disinserimento", "4caf50")]
        [InlineData("USCITA", 10, 3, "comandi_inserimento_parziale", "ff9800")]
        [InlineData("USCITA", 10, 4, "comandi_inserimento_istantaneo", "ff9800")]
        [InlineData("GRUPPOSENSORI", 10, 5, "comando_includi", "f44336")]
        [InlineData("GRUPPOSENSORI", 10, 6, "comando_escludi", "4caf50")]
        [InlineData("SENSORE", 10, 7, "comando_attiva", "f44336")]
        [InlineData("SENSORE", 10, 8, "comando_disattiva", "4caf50")]
        public async Task ParserComandi_ImmagineEColorePerTipo(string obiettivo, int tipo, int tipoImmagine, string immagine, string colore)
        {
            // The parser reads the app's texts and the platform's image names.
            if (CyroLio.CostantiApp.ResourceManager == null)
                await AppInProva.AvviaAsync();
            // Kind 10 with image 0 gives the target's generic icon; images 1–8 pick the icon
            // whatever the target, e.g. ("USCITA", 10, 1) gives comandi_inserimento. The
            // parameter's Valore "1" must come out as Parametro.
            var comando = new Comando
            {
                Testo = "Comando",
                Tipo = tipo,
                Obiettivo = obiettivo,
                TipoImmagineComando = tipoImmagine,
                Parametri = new List<Parametro> { new Parametro { Nome = "Bersaglio", Valore = "1" } }
            };
            // The result nests three levels; each Single() requires exactly one entry at its
            // level.
            var eseguibile = await Ui.RunAsync(() =>
                new GarveLor.Helpers.ParserComandi(null).Parse(Guid.NewGuid(), new List<Comando> { comando }).Single().Comandi.Single().Comandi.Single());
            // A single tuple assert reports all three values when it fails.
            Assert.Equal((immagine, colore, "1"), (eseguibile.Immagine, eseguibile.Colore, eseguibile.Parametro));
        }
    }
}
