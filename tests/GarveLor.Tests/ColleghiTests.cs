using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using CyroLio;
using DevExpress.XamarinForms.Scheduler;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Menu;
using GarveLor.Pages.Tecnico;
using GarveLor.ViewModels.Expand;
using GarveLor.ViewModels.Tecnico;
using JalleNix;
using Server;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;
using ZXing;
using ZXing.Common;

namespace GarveLor.Tests
{
    /// <summary>J39–J41: colleagues, their schedule, the QR scanner.</summary>
    public class ColleghiTests
    {
        private static async Task<ListColleghiViewModel> ApriColleghi(string utente, string password)
        {
            await AppInProva.AvviaAsync(utente, password);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Colleghi);
            var pagina = await AppInProva.AttendiPagina<ListColleghiView>();
            var vm = await Ui.RunAsync(() => (ListColleghiViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Colleghi != null);
            return vm;
        }

        [Fact]
        public async Task J39_ColleghiConDistanzaReperibilitaEPermesso()
        {
            // The location is set before start, so the distances are computed from it.
            DeviceState.SetLocation("gps", 44.4722, 11.2725);
            var vm = await ApriColleghi(AppInProva.SecondoOperatore, AppInProva.PasswordSecondoOperatore);
            var colleghi = await Ui.RunAsync(() => vm.Colleghi.ToList());

            Assert.True(await Ui.RunAsync(() => vm.SonoLocalizzato));
            // The user's own entry comes first.
            Assert.True(colleghi[0].SonoIo);
            Assert.Equal("Luca Bianchi", colleghi[0].Nome);
            var mario = colleghi[1];
            Assert.Equal("Mario Rossi", mario.Nome);
            // Mario's last stored position (data.json) is 44.4949, 11.3426: 6.1 km away.
            Assert.Equal(await Ui.RunAsync(() => 6.1 + "Km"), await Ui.RunAsync(() => mario.Distanza));
            Assert.True(mario.IsReperibile);
            Assert.Equal(TipoPermessoOperatore.Permesso, mario.PermessoAttuale);
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Picks an entry of the calendar's "more" menu by its caption.</summary>
        private static async Task MenuCalendario(CollegaPage pagina, string chiave, string risposta)
        {
            // The first answer picks the menu entry by its localised caption, and the second
            // answers that entry's prompt.
            Ui.QueueAnswers(CostantiApp.ResourceManager.GetString(chiave), risposta);
            int dialoghi = Ui.Dialogs.Count;
            await Ui.RunAsync(() => ((IMenuItemController)pagina.ToolbarItems.Last()).Activate());
            // Two new dialogs, the menu and the prompt, must both be closed before the calendar is
            // read.
            await AppInProva.Attendi(() => Ui.Dialogs.Count == dialoghi + 2 && Ui.Dialogs.All(d => !d.IsOpen));
        }

        [Fact]
        public async Task J40_PianificazioneDiUnCollegaEMiaEChiamata()
        {
            var vm = await ApriColleghi(AppInProva.Operatore, AppInProva.PasswordOperatore);
            var luca = await Ui.RunAsync(() => vm.Colleghi.Single(c => c.Nome == "Luca Bianchi"));
            await AppInProva.Esegui(vm.Tap, luca);
            var pagina = await AppInProva.AttendiPagina<CollegaPage>(p => p.Title == "Luca Bianchi");
            var cvm = await Ui.RunAsync(() => (CollegaPageViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => cvm.Appointments != null && cvm.Appointments.Any(a => !a.IsIntervento));
            var giorni = await Ui.RunAsync(() => pagina.FindByName<DayView>("dayView"));
            // The calendar starts with a single day shown.
            Assert.Single(await Ui.RunAsync(() => giorni.Days));

            // Three days shown, from the day of Luca's course.
            await MenuCalendario(pagina, "Scheduler_GiorniVisualizzati", "3");
            var corso = await Ui.RunAsync(() => cvm.Appointments.Single(a => !a.IsIntervento).Start.Date);
            // The prompt expects the date as dd/MM/yyyy, so it is formatted with the invariant
            // culture.
            await MenuCalendario(pagina, "Scheduler_VaiAData", corso.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
            Assert.Equal(new[] { corso, corso.AddDays(1), corso.AddDays(2) }, await Ui.RunAsync(() => giorni.Days.ToArray()));

            // His intervention opens from the calendar.
            var intervento = await Ui.RunAsync(() => cvm.Appointments.Single(a => a.IsIntervento));
            Assert.Equal("Manutenzione semestrale impianto", intervento.InterventoModel.Titolo);
            await Ui.RunAsync(() => giorni.TapAppointment(intervento.Id));
            await AppInProva.AttendiPagina<InterventoPage>(p => p.Title == "Manutenzione semestrale impianto");
            await Ui.RunAsync(() => pagina.Navigation.PopAsync());
            await AppInProva.AttendiPagina<CollegaPage>();

            // Only activities started after this point are searched for the call.
            int avviate = DeviceState.ActivitiesStarted.Count;
            Ui.QueueAnswers("y");
            await AppInProva.Esegui(cvm.ChiamaCommand);
            await AppInProva.Attendi(() => DeviceState.ActivitiesStarted.Skip(avviate).Any(i => i.ToString().Contains("tel:+39 347 7654321")));

            // My own card shows my schedule, with my leaves and no call.
            await Ui.RunAsync(() => pagina.Navigation.PopAsync());
            // Entry 0 is the user's own card.
            var io = await Ui.RunAsync(() => vm.Colleghi[0]);
            await AppInProva.Esegui(vm.Tap, io);
            var mia = await AppInProva.AttendiPagina<CollegaPage>(p => p.Title == "Mario Rossi");
            var mvm = await Ui.RunAsync(() => (CollegaPageViewModel)mia.BindingContext);
            await AppInProva.Attendi(() => mvm.Appointments != null && mvm.Appointments.Any(a => !a.IsIntervento));
            Assert.True(mvm.CanVisualizzarePianifica);
            Assert.Contains(await Ui.RunAsync(() => mvm.Appointments.ToList()), a => a.PermessoModel?.Titolo == "Ferie estive");
            // Calling is disabled on one's own card.
            Assert.False(await Ui.RunAsync(() => mvm.ChiamaCommand.CanExecute(null)));
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Writes the text as a QR code PNG in the test's folder and returns its path.</summary>
        private static string ImmagineQr(AppInProva prova, string testo)
        {
            // A 200×200 image with a 2-module margin.
            var scrittore = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 200, Height = 200, Margin = 2 } };
            var pixel = scrittore.Write(testo);
            // A unique file name keeps several codes in one test from overwriting each other.
            var percorso = Path.Combine(prova.Cartella, Guid.NewGuid().ToString("N") + ".png");
            using (var file = File.Create(percorso))
                new StbImageWriteSharp.ImageWriter().WritePng(pixel.Pixels, pixel.Width, pixel.Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
            return percorso;
        }

        /// <summary>
        /// Builds PSSZ, the type as three digits, Z, and the id as 32 hex digits, all upper case.
        /// For example, type 1 gives "PSSZ001Z" followed by the id.
        /// </summary>
        private static string Codice(TicketEnumerazioni.TipologieQrcodePss tipo, string id) => $"PSSZ{(int)tipo:000}Z{Guid.Parse(id):N}".ToUpperInvariant();

        [Fact]
        public async Task J41_ScansioneQrCentraleInterventoPassaggioEEstraneo()
        {
            const string negozio = "ce000000-0000-4000-8000-000000001001";
            // The location is the one recorded in the passage; its latitude is asserted below.
            DeviceState.SetLocation("gps", 44.3536, 11.7147);
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();

            // The queued answer is the image path that the scanner reads. It is queued before the
            // scanner opens.
            Ui.QueueAnswers(ImmagineQr(prova, Codice(TicketEnumerazioni.TipologieQrcodePss.Centrale, negozio)));
            await AppInProva.ApriMenu(MenuType.Qr);
            // The panel's tabbed page shows its first tab.
            var scansione = await AppInProva.AttendiPagina<ScansioneQrCodePage>();
            await AppInProva.Attendi(() => scansione.Navigation.NavigationStack.Last() is CentralePage);
            await Ui.RunAsync(() => scansione.Navigation.PopAsync());

            // After the pop the scanner page shows again and reads the next queued image.
            Ui.QueueAnswers(ImmagineQr(prova, Codice(TicketEnumerazioni.TipologieQrcodePss.Intervento, "1e000000-0000-4000-8000-000000000003")));
            await AppInProva.AttendiPagina<InterventoPage>(p => p.Title == "Manutenzione semestrale impianto");
            await Ui.RunAsync(() => scansione.Navigation.PopAsync());

            // A recorded passage also shows a message, and "Ok" closes it.
            Ui.QueueAnswers(ImmagineQr(prova, Codice(TicketEnumerazioni.TipologieQrcodePss.PassaggioCentrale, negozio)), "Ok");
            await AppInProva.AttendiDialogo("Passaggio registrato presso Panificio Verdi - Negozio");
            lock (prova.Stato.Blocco)
            {
                // Exactly one passage is expected for this scan.
                var passaggio = Assert.Single(prova.Stato.Passaggi);
                Assert.Equal(Guid.Parse(negozio), passaggio.IdCentrale);
                Assert.Equal("Mario Rossi", passaggio.NomeOperatore);
                Assert.Equal(44.3536, passaggio.Latitudine);
            }

            // After a message the scanner rests until its page shows again.
            Ui.QueueAnswers(ImmagineQr(prova, "https://www.example.org/menu"), "Ok");
            await AppInProva.ApriMenu(MenuType.Centrale);
            // Leaving for another menu entry and coming back makes the scanner page show again,
            // which wakes the scanner.
            await AppInProva.ApriMenu(MenuType.Qr);
            var estraneo = await AppInProva.AttendiDialogo("Rilevato valore non valido");
            Assert.Equal("https://www.example.org/menu", estraneo.Message);
            Assert.IsType<ScansioneQrCodePage>(Ui.VisiblePage);
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// The code is PSSZ, three digits of type, Z and 32 upper-case hex digits, anywhere in the
        /// text; each type has its own outcome.
        /// </summary>
        [Fact]
        public async Task RegoleCodiceQr()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            // The view model is built directly, so codes can be fed without images.
            var vm = await Ui.RunAsync(() => new ScansioneQrCodeViewModel(Ui.VisiblePage));
            // A random id, which none of the lookups are expected to find.
            string ignoto = Guid.NewGuid().ToString("N").ToUpperInvariant();
            var casi = new (string Codice, string Titolo)[]
            {
                ("PSSZ001Z" + ignoto.ToLowerInvariant(), "Rilevato valore non valido"),
                ("PSSZ01Z" + ignoto, "Rilevato valore non valido"),
                ("PSSZ002Z" + ignoto, "Tipologia non supportata"),
                ("PSSZ012Z" + ignoto, null),
                ("x PSSZ001Z" + ignoto + " x", "Non trovata"),
                ("PSSZ011Z" + ignoto, "Non trovata"),
                ("PSSZ003Z" + ignoto, "Non trovato"),
            };
            foreach (var (codice, titolo) in casi)
            {
                int prima = Ui.Dialogs.Count;
                // "Ok" is queued only when a dialog is expected. An unused answer would otherwise
                // feed a later dialog.
                if (titolo != null)
                    Ui.QueueAnswers("Ok");
                // ScansioneRicevuta returns true for every case.
                Assert.True(await Ui.RunAsync(() => vm.ScansioneRicevuta(codice)));
                // Each case opens at most one dialog. For type 12, none is expected.
                Assert.Equal(titolo, Ui.Dialogs.Skip(prima).SingleOrDefault()?.Title);
            }
            // None of the cases may record a passage.
            lock (prova.Stato.Blocco)
                Assert.Empty(prova.Stato.Passaggi);
        }
    }
}
