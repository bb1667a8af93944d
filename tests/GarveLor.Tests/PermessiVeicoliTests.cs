using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using DevExpress.XamarinForms.Scheduler;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Menu;
using GarveLor.Pages.Permessi;
using GarveLor.Pages.Veicoli;
using GarveLor.ViewModels.Permessi;
using GarveLor.ViewModels.Veicoli;
using ModelProject;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J42–J46: my leave requests, a new request, the leave calendar, one leave, vehicles.</summary>
    public class PermessiVeicoliTests
    {
        /// <summary>
        /// Operator id the seeded state gives the logged-in account; a request created in these
        /// tests must carry it as its owner.
        /// </summary>
        private static readonly Guid IdMario = Guid.Parse("a0000000-0000-4000-8000-000000000001");

        /// <summary>
        /// Logs in as the operator and opens the leave list. It waits for the landing page before
        /// using the menu, and for PermessiOperatore to be loaded, because the filtered list is
        /// read right after.
        /// </summary>
        private static async Task<(AppInProva, ListPermessiOperatorePage, ListPermessiOperatoreViewModel)> ApriPermessi()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.PermessiOperatore);
            var pagina = await AppInProva.AttendiPagina<ListPermessiOperatorePage>();
            var vm = await Ui.RunAsync(() => (ListPermessiOperatoreViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.PermessiOperatore != null);
            return (prova, pagina, vm);
        }

        /// <summary>
        /// Copies the titles on the UI thread so the collection is not enumerated while the view
        /// model rebuilds it.
        /// </summary>
        private static Task<string[]> Titoli(ListPermessiOperatoreViewModel vm) =>
            Ui.RunAsync(() => vm.PermessiOperatoreFiltrati.Select(p => p.Titolo).ToArray());

        [Fact]
        public async Task J42_MieiPermessiFiltroPerDataEdEliminazione()
        {
            var (prova, pagina, vm) = await ApriPermessi();
            // From yesterday on: the past course is left out.
            Assert.Equal(new[] { "Permesso personale", "Visita medica", "Ferie estive" }, await Titoli(vm));
            // Moving the start filter two months back brings the past course into the list.
            await Ui.RunAsync(() => pagina.FindByName<DatePicker>("PickerData").Date = DateTime.Today.AddMonths(-2));
            Assert.Equal(new[] { "Corso antincendio", "Permesso personale", "Visita medica", "Ferie estive" }, await Titoli(vm));

            // Swipe "Elimina" on the medical visit.
            var visita = await Ui.RunAsync(() => vm.PermessiOperatoreFiltrati.Single(p => p.Titolo == "Visita medica"));
            await Ui.RunAsync(() =>
            {
                // Builds one row from the ItemTemplate and binds it to the item, then invokes its
                // only right swipe item, without rendering the list.
                var riga = (SwipeView)pagina.FindByName<CollectionView>("ListaPermessi").ItemTemplate.CreateContent();
                riga.BindingContext = visita;
                ((SwipeItem)riga.RightItems.Single()).OnInvoked();
            });
            // Deletion completes asynchronously; the count must drop to 3 before the titles are
            // checked.
            await AppInProva.Attendi(() => vm.PermessiOperatoreFiltrati.Count == 3);
            Assert.DoesNotContain("Visita medica", await Titoli(vm));
            // The server state is changed from another thread, so it is read only under its lock.
            lock (prova.Stato.Blocco)
                Assert.DoesNotContain(prova.Stato.Permessi, p => p.Titolo == "Visita medica");
            Assert.DoesNotContain(Ui.Dialogs, d => d.Message == "Impossibile eliminare");
            Assert.Empty(Ui.Errors);
        }

        private static async Task<RichiediPermessoViewModel> ApriRichiesta(ListPermessiOperatorePage pagina)
        {
            // Toolbar order matters: index 1 opens a new request, index 0 opens the calendar.
            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems[1].Command));
            var richiesta = await AppInProva.AttendiPagina<RichiediPermessoPage>();
            return await Ui.RunAsync(() => (RichiediPermessoViewModel)richiesta.BindingContext);
        }

        [Fact]
        public async Task J43_RichiestaDiUnPermessoSovrappostoConfermata()
        {
            var (prova, pagina, vm) = await ApriPermessi();
            var rvm = await ApriRichiesta(pagina);
            var ferie = await Ui.RunAsync(() => vm.PermessiOperatore.Single(p => p.Titolo == "Ferie estive"));
            // Starting on the last holiday day makes the new request overlap it, which forces the
            // overlap confirmation.
            var inizio = ferie.DataFine.Value.Date;
            await Ui.RunAsync(() =>
            {
                rvm.TipoPermessoSelezionato = rvm.TipiPermesso.Single(t => t.Id == JalleNix.TipoPermessoOperatore.Ferie);
                rvm.Oggetto = "Ponte";
                rvm.Descrizione = "Prolungo le ferie";
                rvm.DataInizio = inizio;
                rvm.OraInizio = TimeSpan.FromHours(8);
                rvm.DataFine = inizio.AddDays(3);
                rvm.OraFine = TimeSpan.FromHours(18);
            });

            // Confirm, confirm the overlap with the summer holidays, then the success message.
            Ui.QueueAnswers("y", "y", "Ok");
            await AppInProva.Esegui(rvm.Richiedi);
            await AppInProva.AttendiPagina<ListPermessiOperatorePage>();
            Assert.Contains(Ui.Dialogs, d => d.Message == CyroLio.CostantiApp.ResourceManager.GetString("Messaggio_ConfermaIntersezionePermessi"));
            await AppInProva.Attendi(() => vm.PermessiOperatore.Any(p => p.Titolo == "Ponte"));
            lock (prova.Stato.Blocco)
            {
                var nuovo = prova.Stato.Permessi.Single(p => p.Titolo == "Ponte");
                Assert.Equal(IdMario, nuovo.IdOperatore);
                // Date and time are set separately and combined on send: start date plus 08:00,
                // and for the end three days later plus 18:00.
                Assert.Equal(inizio.AddHours(8), nuovo.DataInizio);
                Assert.Equal(inizio.AddDays(3).AddHours(18), nuovo.DataFine);
                Assert.Equal((int)JalleNix.TipoPermessoOperatore.Ferie, nuovo.TipoPermesso);
            }
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Empty subject or description, an end not after the start, an overlap declined: nothing is sent.</summary>
        [Fact]
        public async Task RegoleRichiestaPermesso()
        {
            var (prova, pagina, _) = await ApriPermessi();
            var rvm = await ApriRichiesta(pagina);
            var domani = DateTime.Today.AddDays(1);
            // A blank description counts as empty. An end equal to the start is rejected like an
            // earlier end. A request starting today overlaps a seeded leave and is declined.
            var casi = new (string Oggetto, string Descrizione, DateTime Inizio, DateTime Fine, string Messaggio)[]
            {
                ("Ponte", " ", domani, domani.AddHours(1), "Messaggio_CompilaCampi"),
                ("Ponte", "Prolungo", domani.AddHours(9), domani.AddHours(9), "Relazione_ErroreDataFineMinore"),
                ("Ponte", "Prolungo", domani.AddHours(10), domani.AddHours(9), "Relazione_ErroreDataFineMinore"),
                ("Ponte", "Prolungo", DateTime.Today, DateTime.Today.AddHours(1), "Messaggio_ConfermaIntersezionePermessi"),
            };
            foreach (var (oggetto, descrizione, inizio, fine, chiave) in casi)
            {
                await Ui.RunAsync(() =>
                {
                    rvm.Oggetto = oggetto;
                    rvm.Descrizione = descrizione;
                    rvm.DataInizio = inizio.Date;
                    rvm.OraInizio = inizio.TimeOfDay;
                    rvm.DataFine = fine.Date;
                    rvm.OraFine = fine.TimeOfDay;
                });
                int prima = Ui.Dialogs.Count;
                // Each case opens exactly two dialogs, and the last one holds the message under
                // test.
                Ui.QueueAnswers("y", "n");
                await AppInProva.Esegui(rvm.Richiedi);
                // Waiting for the second dialog to close keeps the next case's queued answers from
                // being used up by it.
                await AppInProva.Attendi(() => Ui.Dialogs.Count == prima + 2 && !Ui.Dialogs.Last().IsOpen);
                Assert.Equal(CyroLio.CostantiApp.ResourceManager.GetString(chiave), Ui.Dialogs.Last().Message);
            }
            lock (prova.Stato.Blocco)
                Assert.DoesNotContain(prova.Stato.Permessi, p => p.Titolo == "Ponte");
            // Every case was refused, so the request page stays open.
            Assert.IsType<RichiediPermessoPage>(Ui.VisiblePage);
        }

        [Fact]
        public async Task J44_CalendarioPermessiDiTuttiGliOperatori()
        {
            var (_, pagina, _) = await ApriPermessi();
            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems[0].Command));
            var calendario = await AppInProva.AttendiPagina<CalendarioPermessiPage>();
            var cvm = await Ui.RunAsync(() => (CalendarioPermessiViewModel)calendario.BindingContext);
            await AppInProva.Attendi(() => cvm.Appointments != null);
            var appuntamenti = await Ui.RunAsync(() => cvm.Appointments.ToList());
            // The order is ignored; the calendar also lists other operators' leave.
            Assert.Equal(new[] { "Ferie estive", "Permesso personale", "Visita medica", "Corso aggiornamento" }.OrderBy(t => t),
                appuntamenti.Select(a => a.PermessoModel.Titolo).OrderBy(t => t));
            var corso = appuntamenti.Single(a => a.PermessoModel.Titolo == "Corso aggiornamento");
            Assert.Equal("Luca Bianchi assente", corso.Subject);
            Assert.Equal(2, corso.LabelId);
            Assert.Equal(1, appuntamenti.Single(a => a.PermessoModel.Titolo == "Visita medica").LabelId);

            // Tapping by id must open the detail page bound to the very same appointment object.
            await Ui.RunAsync(() => calendario.FindByName<DayView>("dayView").TapAppointment(corso.Id));
            var dettaglio = await AppInProva.AttendiPagina<AppointmentDetailPage>();
            Assert.Same(corso, await Ui.RunAsync(() => dettaglio.BindingContext));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J45_UnPermessoDallaLista()
        {
            var (_, _, vm) = await ApriPermessi();
            var ferie = await Ui.RunAsync(() => vm.PermessiOperatoreFiltrati.Single(p => p.Titolo == "Ferie estive"));
            await AppInProva.Esegui(vm.ItemTapped, ferie);
            var pagina = await AppInProva.AttendiPagina<PermessoOperatorePage>();
            var pvm = await Ui.RunAsync(() => (PermessoOperatoreViewModel)pagina.BindingContext);
            Assert.Equal("Ferie", await Ui.RunAsync(() => pagina.Title));
            // The summary joins the type name and the title with a bullet.
            Assert.Equal("Ferie • Ferie estive", pvm.Stringa);
            Assert.True(pvm.IsConfermato);
            Assert.Equal(ferie.RangeInizioFine, pvm.RangeInizioFine);
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// Vehicle the server has assigned to the given user, read under the state lock.
        /// </summary>
        private static Guid? VeicoloDi(AppInProva prova, string utente)
        {
            lock (prova.Stato.Blocco)
                return prova.Stato.Utente(utente).Utente.IdVeicoloOperatore;
        }

        [Fact]
        public async Task J46_PrendoERiconsegnoUnVeicolo()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Veicoli);
            var pagina = await AppInProva.AttendiPagina<VeicoloOperatorePage>();
            var vm = await Ui.RunAsync(() => (VeicoloOperatoreViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Veicoli != null);
            Assert.Null(vm.VeicoloCorrente);

            // The Panda is Luca's: the server refuses it.
            await Ui.RunAsync(() => vm.VeicoloSelezionato = vm.Veicoli.Single(v => v.Nome == "Fiat Panda"));
            // One "y" confirms taking the vehicle and "Ok" closes the error dialog.
            Ui.QueueAnswers("y", "Ok");
            await AppInProva.Esegui(vm.PrendiVeicolo);
            await AppInProva.AttendiDialogo(CyroLio.CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
            // The refusal must leave the server-side assignment empty.
            Assert.Null(VeicoloDi(prova, AppInProva.Operatore));

            var doblo = await Ui.RunAsync(() => vm.VeicoloSelezionato = vm.Veicoli.Single(v => v.Nome == "Fiat Doblò"));
            Ui.QueueAnswers("y", "Ok");
            await AppInProva.Esegui(vm.PrendiVeicolo);
            await AppInProva.Attendi(() => vm.VeicoloCorrente == doblo);
            Assert.Equal(doblo.IdVeicolo, VeicoloDi(prova, AppInProva.Operatore));
            // Taking a vehicle is disabled while one is held.
            Assert.False(await Ui.RunAsync(() => vm.PrendiVeicolo.CanExecute(null)));

            Ui.QueueAnswers("y", "Ok");
            await AppInProva.Esegui(vm.ScaricaVeicolo);
            // Returning the vehicle clears the current one both in the view model and on the
            // server.
            await AppInProva.Attendi(() => vm.VeicoloCorrente == null);
            Assert.Null(VeicoloDi(prova, AppInProva.Operatore));
            Assert.Empty(Ui.Errors);
        }
    }
}
