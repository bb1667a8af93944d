using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Headless;
using GarveLor.Droid;
using GarveLor.Pages.Login;
using GarveLor.Pages.Menu;
using GarveLor.Pages.Root;
using GarveLor.ViewModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ModelProject;
using ProgettoFileLocaliXamarin;
using Server;
using Xamarin.Forms;

namespace GarveLor.Tests
{
    /// <summary>
    /// Starts stubs/Server on a free 127.0.0.1 port with a fresh state and the app through
    /// MainActivity, as stubs/Android.Host does, on a fresh data folder that holds the server's
    /// company (and, if given, saved credentials). Servers stay up until the test run ends, so a
    /// timer of an earlier test's page never meets a closed port.
    /// </summary>
    public sealed class AppInProva
    {
        public const string Operatore = "mario.rossi";
        public const string PasswordOperatore = "Rossi.2024";
        public const string SecondoOperatore = "luca.bianchi";
        public const string PasswordSecondoOperatore = "Bianchi.2024";
        public const string Cliente = "giulia.verdi";
        public const string PasswordCliente = "Verdi.2024";
        public const string NomeAzienda = "Tecnosicura Bologna";

        public WebApplication Server { get; private set; }
        public StatoServer Stato { get; private set; }
        public string Host { get; private set; }
        public string Cartella { get; private set; }
        public MainActivity Activity { get; private set; }

        public static async Task<AppInProva> AvviaAsync(string utente = null, string password = null, string infoApertura = null, bool serverAcceso = true)
        {
            var prova = new AppInProva();
            prova.Server = Programma.Crea(0);
            await prova.Server.StartAsync();
            prova.Host = new Uri(prova.Server.Urls.First()).Authority;
            prova.Stato = prova.Server.Services.GetRequiredService<StatoServer>();
            if (!serverAcceso)
                await prova.Server.StopAsync();

            prova.Cartella = Path.Combine(Path.GetTempPath(), "garvelor-prova-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(prova.Cartella);
            Environment.SetEnvironmentVariable("GARVELOR_DATA", prova.Cartella);
            var locale = new XamarinLocalProvider();
            await locale.SetAziende(new List<AziendaEsportata> { new AziendaEsportata { Nome = NomeAzienda, Indirizzo = prova.Host, VersioneProtocollo = 2 } });
            if (utente != null)
                await locale.SetCredenziali(new DatiAccesso { Username = utente, Password = password, Host = prova.Host, Protocollo = 2, NomeAzienda = NomeAzienda, Salvate = true });

            // Location granted and battery exempt, so an operator's start asks nothing.
            DeviceState.GrantedPermissions.Add(Android.Manifest.Permission.AccessFineLocation);
            DeviceState.GrantedPermissions.Add(Android.Manifest.Permission.AccessBackgroundLocation);
            DeviceState.BatteryOptimizationExempt.Add("torlerix_mobile.torlerix_mobile");
            Ui.Reset();

            var intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
            if (infoApertura != null)
                intent.PutExtra(MainActivity.ChiaveInfoApertura, infoApertura);
            prova.Activity = new MainActivity { Intent = intent };
            await prova.Activity.PerformCreate();
            await prova.Activity.PerformStart();
            await prova.Activity.PerformResume();
            return prova;
        }

        /// <summary>Waits (up to 30 s) until the visible page is a T and returns it.</summary>
        public static async Task<T> AttendiPagina<T>(Func<T, bool> condizione = null) where T : Page
        {
            await Ui.WaitUntilAsync(() => Ui.VisiblePage is T p && (condizione == null || condizione(p)), TimeSpan.FromSeconds(30));
            return (T)Ui.VisiblePage;
        }

        /// <summary>Waits (up to 30 s) until the condition, read on the UI thread, holds.</summary>
        public static Task Attendi(Func<bool> condizione) => Ui.WaitUntilAsync(condizione, TimeSpan.FromSeconds(30));

        /// <summary>Waits for a dialog whose title or message contains the text, answered or not.</summary>
        public static async Task<Ui.Dialog> AttendiDialogo(string testo)
        {
            await Attendi(() => Ui.Dialogs.Any(d => (d.Title + " " + d.Message).Contains(testo)));
            return Ui.Dialogs.Last(d => (d.Title + " " + d.Message).Contains(testo));
        }

        /// <summary>Fills the login page's username and password and taps Accedi.</summary>
        public static async Task<LoginViewModel> Accedi(string utente, string password)
        {
            var pagina = await AttendiPagina<LoginPage>();
            var vm = (LoginViewModel)pagina.BindingContext;
            await Attendi(() => vm.AziendaSelezionata != null);
            await Ui.RunAsync(() =>
            {
                vm.Username = utente;
                vm.Password = password;
            });
            await Esegui(vm.Accedi);
            return vm;
        }

        /// <summary>The root page's menu entries, as MenuPage lists them.</summary>
        public static Task<List<HomeMenuItem>> VociMenu() => Ui.RunAsync(() =>
            ((IEnumerable<HomeMenuItem>)Menu().ItemsSource).ToList());

        /// <summary>Picks a menu entry, as a tap on it does.</summary>
        public static Task ApriMenu(MenuType voce) => Ui.RunAsync(() =>
        {
            var menu = Menu();
            menu.SelectedItem = ((IEnumerable<HomeMenuItem>)menu.ItemsSource).First(v => v.MenuType == voce);
        });

        private static ListView Menu() => ((RootPage)Application.Current.MainPage).Master.FindByName<ListView>("ListViewMenu");

        /// <summary>Runs a view model's command on the UI thread, as a tap does.</summary>
        public static Task Esegui(System.Windows.Input.ICommand comando, object parametro = null) => Ui.RunAsync(() => comando.Execute(parametro));
    }
}
