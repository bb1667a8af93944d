using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Evento;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Login;
using GarveLor.Pages.Menu;
using GarveLor.Pages.Permessi;
using GarveLor.Pages.Root;
using GarveLor.Pages.Ticket;
using GarveLor.ViewModels;
using ProgettoFileLocaliXamarin;
using Xamarin.Forms;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J1–J4: sign-in at launch, login, logout, notifications.</summary>
    public class SessioneTests
    {
        /// <summary>
        /// Saved credentials sign in from the splash without a login page.
        /// </summary>
        [Fact]
        public async Task J1_AccessoAutomaticoConCredenzialiSalvate()
        {
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            Assert.Contains(Ui.PagesShown, p => p is SplashPage);
        }

        /// <summary>The splash after a failed sign-in, once both buttons show.</summary>
        private static async Task<SplashPage> SplashConPulsanti()
        {
            var splash = await AppInProva.AttendiPagina<SplashPage>();
            // Both buttons show only after a sign-in fails, so the test waits for them before
            // acting.
            await AppInProva.Attendi(() => splash.FindByName<Button>("butRetry").IsVisible && splash.FindByName<Button>("butLogin").IsVisible);
            return splash;
        }

        private static Task<SplashScreenViewModel> Vm(SplashPage splash) => Ui.RunAsync(() => (SplashScreenViewModel)splash.BindingContext);

        [Fact]
        public async Task J1_PasswordSalvataErrataAvvisaEAccediApreIlLogin()
        {
            // The Ok for the error dialog is queued before launch, because the dialog appears
            // during start-up.
            Ui.QueueAnswers("Ok");
            await AppInProva.AvviaAsync(AppInProva.Operatore, "Sbagliata.1");
            await AppInProva.AttendiDialogo("Credenziali non valide");
            var splash = await SplashConPulsanti();

            // Accedi opens the login with the saved username already filled in.
            await AppInProva.Esegui((await Vm(splash)).Accedi);
            var login = await AppInProva.AttendiPagina<LoginPage>();
            await AppInProva.Attendi(() => ((LoginViewModel)login.BindingContext).Username == AppInProva.Operatore);
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J1_ServerSpentoRiprovaQuandoTorna()
        {
            Ui.QueueAnswers("Ok");
            // The app starts while nothing listens on the server's address.
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore, serverAcceso: false);
            await AppInProva.AttendiDialogo("Non sei connesso");
            var splash = await SplashConPulsanti();
            // The XAML key Splash_ReinserisciCredenziali, missing from the Designer, shows its Italian text.
            Assert.Equal("Reinserisci credenziali", await Ui.RunAsync(() => splash.FindByName<Button>("butLogin").Text));

            // The server is back on its port: Riprova signs in.
            var server = Server.Programma.Crea(new Uri("http://" + prova.Host).Port);
            // Started on the same port the app was given, so the retry reaches it.
            await server.StartAsync();
            await AppInProva.Esegui((await Vm(splash)).RiprovaAccesso);
            await AppInProva.AttendiPagina<ListCentralePage>();
            // Only the earlier "Non sei connesso" dialog exists; the successful retry adds none.
            Assert.Single(Ui.Dialogs);
        }


        [Fact]
        public async Task J2_AccessoDallaPaginaDiLoginOperatoreECliente()
        {
            // With no credentials, the app starts on the login page.
            await AppInProva.AvviaAsync();
            var vm = await AppInProva.Accedi(AppInProva.Operatore, AppInProva.PasswordOperatore);
            Assert.Equal(AppInProva.NomeAzienda, vm.AziendaSelezionata.Nome);
            await AppInProva.AttendiPagina<ListCentralePage>();
            // The menu depends on the account. An operator gets Colleghi and no Ticket; a customer
            // gets the reverse.
            var voci = (await AppInProva.VociMenu()).Select(v => v.MenuType).ToList();
            Assert.Contains(MenuType.Colleghi, voci);
            Assert.DoesNotContain(MenuType.Ticket, voci);

            // A second launch in the same test, as the customer.
            await AppInProva.AvviaAsync();
            await AppInProva.Accedi(AppInProva.Cliente, AppInProva.PasswordCliente);
            await AppInProva.AttendiPagina<ListCentralePage>();
            voci = (await AppInProva.VociMenu()).Select(v => v.MenuType).ToList();
            Assert.Contains(MenuType.Ticket, voci);
            Assert.DoesNotContain(MenuType.Colleghi, voci);
        }

        [Fact]
        public async Task J2_CampiVuotiECredenzialiErrateRestanoSulLogin()
        {
            await AppInProva.AvviaAsync();
            // Two Oks, one for each failed attempt.
            Ui.QueueAnswers("Ok", "Ok");
            await AppInProva.Accedi(AppInProva.Operatore, "");
            await AppInProva.AttendiDialogo("Compila tutti i campi");
            await AppInProva.Accedi(AppInProva.Operatore, "Sbagliata.1");
            await AppInProva.AttendiDialogo("Si è verificato un errore");
            Assert.IsType<LoginPage>(Ui.VisiblePage);
            // Failed attempts leave no credentials stored at all.
            Assert.Null(await new XamarinLocalProvider().GetCredenziali());
        }

        [Fact]
        public async Task J2_SenzaAziendeAccediAvvisaDellaConnessione()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            // Removing the stored companies file makes the login page find none after logout.
            File.Delete(Path.Combine(prova.Cartella, "aziende.json"));
            Ui.QueueAnswers("Ok", "Ok");
            await AppInProva.ApriMenu(MenuType.Logout);
            var vm = (LoginViewModel)(await AppInProva.AttendiPagina<LoginPage>()).BindingContext;
            await AppInProva.AttendiDialogo("Nessuna connessione");

            await Ui.RunAsync(() =>
            {
                vm.Username = AppInProva.Operatore;
                vm.Password = AppInProva.PasswordOperatore;
            });
            await AppInProva.Esegui(vm.Accedi);
            // Accedi without companies repeats the same warning, so two are expected in total.
            await AppInProva.Attendi(() => Ui.Dialogs.Count(d => d.Message.Contains("Nessuna connessione")) == 2);
            Assert.IsType<LoginPage>(Ui.VisiblePage);
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J3_EsciTornaAlLoginSenzaCredenziali()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Logout);
            var login = await AppInProva.AttendiPagina<LoginPage>();

            Assert.Null(((LoginViewModel)login.BindingContext).Username);
            // After logout, a credentials record still exists but is not marked saved, unlike a
            // failed login, which leaves none.
            Assert.False((await new XamarinLocalProvider().GetCredenziali()).Salvate);
            // The server records the logout on the phone's entry.
            lock (prova.Stato.Blocco)
                Assert.Contains(prova.Stato.Telefoni, t => !t.Loggato);
            Assert.Empty(Ui.Errors);
        }
    
        [Theory]
        [InlineData("EVE:e0000000-0000-4000-8000-000000000002", typeof(EventoPage))]
        [InlineData("CENT:ce000000-0000-4000-8000-000000001001", typeof(CentralePage))]
        [InlineData("TIC:7c000000-0000-4000-8000-000000000001", typeof(TicketPage))]
        [InlineData("INT:1e000000-0000-4000-8000-000000000001", typeof(InterventoPage))]
        [InlineData("PERMOP:9e000000-0000-4000-8000-000000000001", typeof(PermessoOperatorePage))]
        [InlineData("PLANOP:a0000000-0000-4000-8000-000000000001", typeof(CollegaPage))]
        [InlineData("EVE:non-un-id", null)]
        public async Task J4_LaNotificaApreLaSuaPaginaSopraLaRadice(string infoApertura, Type tipoPagina)
        {
            // The notification's payload is passed at launch, as type prefix and id.
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore, infoApertura);
            // The navigation stack of the root's detail. It is empty until the root page exists.
            Func<Page[]> pila = () => Application.Current.MainPage is RootPage radice && radice.Detail != null
                ? radice.Detail.Navigation.NavigationStack.ToArray() : new Page[0];
            // An id that does not parse leaves the centrali list on top.
            await AppInProva.Attendi(() => pila().LastOrDefault()?.GetType() == (tipoPagina ?? typeof(ListCentralePage)));
            var pile = await Ui.RunAsync(pila);
            Assert.IsType<ListCentralePage>(pile[0]);
            // A valid payload pushes exactly one page above the list; an invalid one pushes none.
            Assert.Equal(tipoPagina == null ? 1 : 2, pile.Length);
            Assert.Empty(Ui.Errors);
        }
    }
}
