using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using CyroLio;
using GarveLor.Droid.NotifichePush;
using GarveLor.Droid.ServiziLocalizzazione;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Impostazioni;
using GarveLor.Pages.Menu;
using GarveLor.ViewModels.Centrali.Eventi;
using GarveLor.ViewModels.Impostazioni;
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J47, J48 and the Android services: event filters, the company logo, position and token.</summary>
    public class ImpostazioniServiziTests
    {
        /// <summary>
        /// Each call returns the view model of a newly opened buffer, so filters saved meanwhile
        /// take effect.
        /// </summary>
        private static async Task<ListEventiViewModel> ApriBuffer()
        {
            await AppInProva.ApriMenu(MenuType.Buffer);
            var pagina = await AppInProva.AttendiPagina<ListEventoPage>();
            return await Ui.RunAsync(() => (ListEventiViewModel)pagina.BindingContext);
        }

        [Fact]
        public async Task J47_FiltriDegliEventiSalvatiEApplicatiAlBuffer()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            var buffer = await ApriBuffer();
            await AppInProva.Attendi(() => buffer.Eventi != null);
            // Snapshot of the unfiltered buffer. The expected result is derived from it, so no
            // event ids are fixed here.
            var prima = await Ui.RunAsync(() => buffer.Eventi.ToList());
            var nascosti = new[] { TipoAllarmeEvento.Allarme, TipoAllarmeEvento.AllarmeRapina, TipoAllarmeEvento.Manomissione, TipoAllarmeEvento.TestPeriodico };
            // Makes sure there is something to hide; otherwise the final comparison would pass
            // trivially.
            Assert.Contains(prima, e => nascosti.Contains((TipoAllarmeEvento)e.EnumEvento));
            // Kinds no setting names (Segnalazione) always show, alarms hidden or not.
            Assert.Contains(prima, e => (TipoAllarmeEvento)e.EnumEvento == TipoAllarmeEvento.Segnalazione);

            await AppInProva.ApriMenu(MenuType.Impostazioni);
            var pagina = await AppInProva.AttendiPagina<ImpostazioniPage>();
            var vm = await Ui.RunAsync(() => (ImpostazioniUtenteViewModel)pagina.BindingContext);
            var pacchetto = Android.App.Application.Context.PackageManager.GetPackageInfo("torlerix_mobile.torlerix_mobile", 0);
            Assert.Equal(pacchetto.VersionName, vm.VersioneApp);
            // Switches in order: alarms, restorals, arming, periodic tests; off hides them.
            await Ui.RunAsync(() =>
            {
                // Depends on the layout: the page's Grid has the TableView as its first child,
                // with a single section of switches.
                var interruttori = ((TableView)((Grid)pagina.Content).Children[0]).Root.Single().OfType<SwitchCell>().ToList();
                // Switches 0 (alarms) and 3 (periodic tests) off should hide exactly the kinds in
                // nascosti.
                interruttori[0].On = false;
                interruttori[3].On = false;
            });
            Ui.QueueAnswers("Ok");
            // The page has exactly one toolbar item, which is the save.
            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems.Single().Command));
            await AppInProva.AttendiDialogo(CostantiApp.ResourceManager.GetString("Messaggio_SalvataggioCompletato"));
            // Each saved flag is the inverse of its switch: switches 0 and 3 are off, so the file
            // holds true, false, false, true.
            var salvato = JObject.Parse(File.ReadAllText(Path.Combine(prova.Cartella, "filtraggio.json")));
            Assert.Equal(new[] { true, false, false, true },
                new[] { "AllarmiFiltrati", "RipristiniFiltrati", "InserimentiFiltrati", "TestPeriodiciFiltrati" }.Select(k => (bool)salvato[k]));

            buffer = await ApriBuffer();
            await AppInProva.Esegui(buffer.Refresh);
            // The earlier events minus the hidden kinds, in the same order.
            var attesi = prima.Where(e => !nascosti.Contains((TipoAllarmeEvento)e.EnumEvento)).Select(e => e.IdStoricoEvento).ToList();
            // Waits on the count first, then compares the ids in order.
            await AppInProva.Attendi(() => buffer.Eventi.Count == attesi.Count);
            Assert.Equal(attesi, await Ui.RunAsync(() => buffer.Eventi.Select(e => e.IdStoricoEvento).ToList()));
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J48_NuovoLogoDellAzienda()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Loghi);
            var pagina = await AppInProva.AttendiPagina<LoghiPage>();
            var vm = await Ui.RunAsync(() => (LoghiViewModel)pagina.BindingContext);
            Assert.False(await Ui.RunAsync(() => vm.Salva.CanExecute(null)));

            var percorso = Path.Combine(prova.Cartella, "logo.png");
            // 16 × 16 pixels at 4 bytes each (RGBA) make 1024 bytes.
            var pixel = Enumerable.Repeat(new byte[] { 200, 30, 30, 255 }, 16 * 16).SelectMany(p => p).ToArray();
            using (var file = File.Create(percorso))
                new StbImageWriteSharp.ImageWriter().WritePng(pixel, 16, 16, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
            // The queued answer is the path that the file picker returns.
            Ui.QueueAnswers(percorso);
            await AppInProva.Esegui(vm.UpdateIcona);
            await AppInProva.Attendi(() => vm.PercorsoIcona == percorso);

            Ui.QueueAnswers("Ok");
            await AppInProva.Esegui(vm.Salva);
            await AppInProva.AttendiDialogo(CostantiApp.ResourceManager.GetString("Messaggio_LoghiCaricati"));
            lock (prova.Stato.Blocco)
                Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(percorso)), prova.Stato.DatiAzienda.IconaAzienda);
            // After saving, the view model no longer points at the picked file.
            Assert.NotEqual(percorso, await Ui.RunAsync(() => vm.PercorsoIcona));
            Assert.Empty(Ui.Errors);
        }

        /// <summary>
        /// An operator's start starts the location service; the device's fixes and its push token
        /// reach the server.
        /// </summary>
        [Fact]
        public async Task ServiziAndroidPosizioneETokenAlServer()
        {
            // ServicesStarted grows across tests; counting first limits the check to starts made
            // by this run.
            int avviati = DeviceState.ServicesStarted.Count;
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.Attendi(() => DeviceState.ServicesStarted.Skip(avviati).Any(i => i.Action == "com.torlerix.nexservice")
                && DeviceState.RunningServices.Any(s => s is LocationService));

            // Exact double comparison below works because these same values are expected to reach
            // the server.
            DeviceState.SetLocation("gps", 44.5301, 11.3702);
            await AppInProva.Attendi(() =>
            {
                lock (prova.Stato.Blocco)
                    return prova.Stato.Utente(AppInProva.Operatore).Posizione is InfoLocalizzazione p && p.Latitudine == 44.5301 && p.Longitudine == 11.3702;
            });

            // A new token each run, so a match can only come from this test.
            string token = "fcm-" + Guid.NewGuid().ToString("N");
            try
            {
                await Ui.RunAsync(() => MyFirebaseIIDService.OnNuovoToken(token));
                await AppInProva.Attendi(() =>
                {
                    lock (prova.Stato.Blocco)
                        return prova.Stato.Telefoni.Any(t => t.Informazioni.TokenNotifiche == token && t.Loggato);
                });
            }
            finally
            {
                // The token is the process's: later tests start without one, as before.
                await Ui.RunAsync(() => MyFirebaseIIDService.OnNuovoToken(null));
            }
            Assert.Empty(Ui.Errors);
        }
    }
}
