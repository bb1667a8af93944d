using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using CyroLio.ViewModelsBase.Intereventi;
using GarveLor.Pages.Interventi;
using GarveLor.ViewModels.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;
using Xunit;
using static GarveLor.Tests.InterventiTests;

namespace GarveLor.Tests
{
    /// <summary>J34: the intervention report, from the articles to the summary and its sending.</summary>
    public class RelazioneTests
    {
        /// <summary>Opens INT-0001 and starts its report ("Compila una relazione", which concludes it first).</summary>
        private static async Task<(ScegliArticoliView, ScegliArticoliViewModel)> IniziaRelazione()
        {
            var (pagina, _) = await ApriIntervento("INT-0001");
            // The start asks to conclude the intervention first, so its "y" is queued before the
            // tap that raises the prompt.
            Ui.QueueAnswers("y");
            await Tocca(pagina, "Compila una relazione");
            var articoli = await AppInProva.AttendiPagina<ScegliArticoliView>();
            var vm = await Ui.RunAsync(() => (ScegliArticoliViewModel)articoli.BindingContext);
            // Every later page of the wizard reads this same view model (Tecnici, Manutenzioni,
            // Causali, hours, e-mail). It is ready once it is no longer refreshing and its Causali
            // are loaded.
            await AppInProva.Attendi(() => !vm.IsRefreshing && vm.Causali != null);
            return (articoli, vm);
        }

        /// <summary>The wizard's confirm button (the last of the toolbar), as a tap.</summary>
        private static Task Conferma(Page pagina) => Ui.RunAsync(() => ((IMenuItemController)pagina.ToolbarItems.Last()).Activate());

        /// <summary>
        /// Confirms the current wizard step and returns the next one, which must be of type T.
        /// </summary>
        private static async Task<T> Avanti<T>(Page pagina) where T : Page
        {
            await Conferma(pagina);
            return await AppInProva.AttendiPagina<T>();
        }

        /// <summary>Taps a signature image, draws a stroke on the pad and confirms it.</summary>
        private static async Task Firma(CompilaPage2View pagina, int indice)
        {
            // Image 0 is the technician's signature and image 1 the client's. The second test
            // shows this, where signing 0 moves the error on to the client's signature.
            await Ui.RunAsync(() => Elementi<Image>(pagina)[indice].GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null));
            var firma = await AppInProva.AttendiPagina<FirmaRelazioneView>();
            await Ui.RunAsync(() =>
            {
                // A stroke of four points, so the pad has something to export. The saved
                // signatures are checked as PNG at the end.
                firma.SignaturePad.DrawStroke(new[] { new Point(20, 150), new Point(120, 40), new Point(220, 160), new Point(360, 50) });
                ((IButtonController)Elementi<Button>(firma).Single(b => b.Text == "Ok")).SendClicked();
            });
            // The pad's Ok leads back to the second form page. The next signature or confirm
            // depends on being back there.
            await AppInProva.AttendiPagina<CompilaPage2View>();
        }

        /// <summary>Picks an e-mail address in the box: typed text, then the suggestion chosen.</summary>
        private static Task ScegliEmail(CompilaPage2View pagina, string testo, string scelta) => Ui.RunAsync(() =>
        {
            // The page has exactly one suggestion box, so Single fails if another is added.
            var casella = Elementi<dotMorten.Xamarin.Forms.AutoSuggestBox>(pagina).Single();
            casella.TypeText(testo);
            casella.ChooseSuggestion(scelta);
        });

        [Fact]
        public async Task J34_RelazioneCompilataFirmataEInviata()
        {
            var (articoli, vm) = await IniziaRelazione();
            // Keeps this run's server state. It is read under its lock once the report is sent.
            var prova = Prova;

            // Two stock articles chosen under two searches, and a custom one added under the second.
            var ricerca = await Ui.RunAsync(() => Elementi<SearchBar>(articoli).Single());
            // Each search leaves one article visible. Selections made under one filter survive the
            // next, since all three articles reach the summary.
            await Ui.RunAsync(() => { ricerca.Text = "bat"; vm.Articoli.Single().IsSelezionato = true; });
            // Setting a quantity alone is enough to include the article: it reaches the summary as
            // "2 x Sirena esterna".
            await Ui.RunAsync(() => { ricerca.Text = "sir"; vm.Articoli.Single().Quantita = 2; });
            // The add button is found by its icon file name, not by position.
            await Ui.RunAsync(() => ((IMenuItemController)articoli.ToolbarItems.Single(t => ((FileImageSource)t.IconImageSource).File.Contains("action_aggiungi"))).Activate());
            var nuovo = await AppInProva.AttendiPagina<AggiungiArticoloCustomPage>();
            await Ui.RunAsync(() =>
            {
                var campi = Elementi<Entry>(nuovo);
                campi[0].Text = "CAVO-4";
                campi[1].Text = "Cavo schermato 4 poli";
            });
            await Conferma(nuovo);
            await AppInProva.AttendiPagina<ScegliArticoliView>();
            // Clearing the search shows every article again, so the custom one can be found among
            // them.
            await Ui.RunAsync(() => ricerca.Text = "");
            Assert.Contains("CAVO-4", await Ui.RunAsync(() => vm.Articoli.Select(a => a.Codice).ToList()));

            var tecnici = await Avanti<ScegliTecniciView>(articoli);
            await Ui.RunAsync(() => vm.Tecnici.Single(t => t.Nome == "Luca Bianchi").IsSelezionato = true);
            var verifiche = await Avanti<ScegliManutenzioniView>(tecnici);
            await Ui.RunAsync(() => vm.Manutenzioni.Single(m => m.Descrizione == "Controllo batterie").IsSelezionato = true);
            var causali = await Avanti<ScegliCausaliInterventoView>(verifiche);
            await Ui.RunAsync(() => vm.Causali.Single(c => c.Nome == "Guasto").IsSelezionato = true);

            // Method, distance, hours (Luca one of the two), start and end.
            var compila = await Avanti<CompilaPageView>(causali);
            await Ui.RunAsync(() =>
            {
                vm.TipoMetodologiaSvolgimentoSelezionato = vm.TipiMetodologiaSvolgimento.Single(t => t.Id == JalleNix.TipoMetodologiaSvolgimento.SulPosto);
                vm.DistanzaSelezionata = vm.Distanze.Single(d => d.Id == CalcolaDistanza.DaSedePiuRitorno);
                vm.SpecificaInizio = true;
                vm.OraInizio = new System.TimeSpan(8, 0, 0);
                vm.OraFine = new System.TimeSpan(10, 0, 0);
                // Luca's share is 1 of the hours.
                vm.TecniciOreSelezionati.Single().OraSelezionata = "1";
            });
            // The report's total matches the span 08:00–10:00, which is 2 hours. Luca's own 1 does
            // not change it.
            Assert.Equal("2", await Ui.RunAsync(() => vm.OraSelezionata));

            var compila2 = await Avanti<CompilaPage2View>(compila);
            await Ui.RunAsync(() =>
            {
                // Switch 2 goes on before the e-mail is picked. The second test does the same, and
                // there the address is then checked.
                Elementi<Switch>(compila2)[2].IsToggled = true;
                Elementi<Editor>(compila2)[0].Text = "Sostituita la batteria 12V 7Ah, centrale provata.";
            });
            await ScegliEmail(compila2, "info", "info@panificioverdi.test");
            await Firma(compila2, 0);
            await Firma(compila2, 1);

            var riepilogo = await Avanti<RiepilogoCompilaRelazioneView>(compila2);
            // The distance arrives after the summary opens. Reading the texts before it would miss
            // the "Km" line.
            await AppInProva.Attendi(() => vm.KmDistanza != null);
            var testi = await Testi(riepilogo);
            // The articles appear one per line, ordered by name, with the platform's newline.
            Assert.Contains("1 x Batteria 12V 7Ah\n1 x Cavo schermato 4 poli\n2 x Sirena esterna".Replace("\n", System.Environment.NewLine), testi);
            Assert.Contains("Controllo batterie", testi);
            Assert.Contains("Guasto", testi);
            Assert.Contains("Luca Bianchi", testi);
            Assert.Contains("info@panificioverdi.test", testi);
            // From his seat in Bologna to Imola and back.
            Assert.Contains("72.6 Km", testi);

            // This Ok is for the "Relazione inviata!" dialog.
            Ui.QueueAnswers("Ok");
            await Conferma(riepilogo);
            await AppInProva.AttendiDialogo("Relazione inviata!");
            await AppInProva.AttendiPagina<ListInterventoPage>();
            // The server changes this state from its own threads, so it is only read under its
            // lock.
            lock (prova.Stato.Blocco)
            {
                var intervento = prova.Stato.Interventi.Single(i => i.Intervento.CodiceIntervento == "INT-0001");
                var relazione = intervento.Relazione;
                Assert.Equal(StatoIntervento.Chiuso, intervento.Intervento.StatoIntervento);
                // Sorted here, because the stored order of the articles is not part of the rule.
                Assert.Equal(new[] { "BAT-12V7 1", "CAVO-4 1", "SIR-EST 2" }, relazione.Articoli.Select(a => $"{a.Codice} {a.Quantita}").OrderBy(c => c).ToArray());
                Assert.Equal("Luca Bianchi", relazione.Colleghi.Single().Nome);
                Assert.Equal(2, relazione.Ore);
                // The hour comes from OraInizio (08:00), since SpecificaInizio was set.
                Assert.Equal(8, relazione.DataInizio.Value.Hour);
                Assert.Equal("info@panificioverdi.test", relazione.EmailCliente);
                Assert.Equal(CalcolaDistanza.DaSedePiuRitorno, relazione.TipoCalcoloKm);
                Assert.Equal((int)JalleNix.TipoMetodologiaSvolgimento.SulPosto, relazione.TipoMetodologiaSvolgimento);
                // The pad's drawings, as PNG.
                Assert.All(new[] { relazione.FirmaTecnico, relazione.FirmaCliente }, f => Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(System.Convert.FromBase64String(f), 1, 3)));
            }
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Confirms the page: the error shows and the page stays.</summary>
        private static async Task Rifiutata(Page pagina, string errore)
        {
            // Closes the error dialog, which must be queued before the confirm raises it.
            Ui.QueueAnswers("Ok");
            await Conferma(pagina);
            var dialogo = await AppInProva.AttendiDialogo(errore);
            // The visible page is compared only after the dialog closes, so the dialog is not
            // mistaken for a page change.
            await AppInProva.Attendi(() => !dialogo.IsOpen);
            Assert.Same(pagina, Ui.VisiblePage);
        }

        [Fact]
        public async Task RegoleDellaRelazioneEDellArticoloNuovo()
        {
            var (articoli, vm) = await IniziaRelazione();

            await Ui.RunAsync(() => ((IMenuItemController)articoli.ToolbarItems.Single(t => ((FileImageSource)t.IconImageSource).File.Contains("action_aggiungi"))).Activate());
            var nuovo = await AppInProva.AttendiPagina<AggiungiArticoloCustomPage>();
            Task Scrivi(string codice, string nome) => Ui.RunAsync(() =>
            {
                var campi = Elementi<Entry>(nuovo);
                campi[0].Text = codice;
                campi[1].Text = nome;
            });
            // With both fields empty, the code is the first check.
            await Rifiutata(nuovo, "Inserire il codice dell'articolo");
            await Scrivi("bat-12v7", "Batteria");
            // "bat-12v7" clashes with the stock BAT-12V7, so the in-use check ignores case.
            await Rifiutata(nuovo, "Il codice inserito è già in uso");
            // A code that is free passes. A name of only blanks is still rejected.
            await Scrivi("CAVO-4", " ");
            await Rifiutata(nuovo, "Inserire il nome dell'articolo");
            // Leaves without saving, so no custom article exists for the rest of this test.
            await Ui.RunAsync(() => nuovo.Navigation.PopAsync());

            // Articles, technicians, maintenance checks and causes all pass with nothing selected.
            var tecnici = await Avanti<ScegliTecniciView>(await AppInProva.AttendiPagina<ScegliArticoliView>());
            var compila = await Avanti<CompilaPageView>(await Avanti<ScegliCausaliInterventoView>(await Avanti<ScegliManutenzioniView>(tecnici)));
            await Ui.RunAsync(() =>
            {
                vm.SpecificaInizio = true;
                vm.OraInizio = new System.TimeSpan(11, 0, 0);
                vm.OraFine = new System.TimeSpan(10, 0, 0);
            });
            // An end of 10:00 before a start of 11:00 is refused, and the page stays.
            await Rifiutata(compila, "Inserire una data di fine maggiore di quella di inizio");

            // From 09:00 to 10:00 the times are accepted.
            await Ui.RunAsync(() => vm.OraInizio = new System.TimeSpan(9, 0, 0));
            var compila2 = await Avanti<CompilaPage2View>(compila);
            // The second page checks in this order: notes, technician's signature, client's
            // signature or absence, then e-mail.
            await Rifiutata(compila2, "Inserire le note della relazione");
            await Ui.RunAsync(() => Elementi<Editor>(compila2)[0].Text = "Batteria sostituita.");
            await Rifiutata(compila2, "Inserire la firma del tecnico");
            await Firma(compila2, 0);
            await Rifiutata(compila2, "Inserire la firma del cliente oppure indicare che il cliente non è presente");
            await Ui.RunAsync(() =>
            {
                var interruttori = Elementi<Switch>(compila2);
                // Switch 3 marks the client absent, which stands in for the client's signature.
                interruttori[3].IsToggled = true;
                interruttori[2].IsToggled = true;
            });
            Assert.True(await Ui.RunAsync(() => vm.ClienteNonPresente));
            // "mario@" is typed and picked as its own suggestion, so the address is checked as
            // entered.
            await ScegliEmail(compila2, "mario@", "mario@");
            await Rifiutata(compila2, "Inserire un indirizzo email del cliente valido");
            Assert.Empty(Ui.Errors);
        }
    }
}
