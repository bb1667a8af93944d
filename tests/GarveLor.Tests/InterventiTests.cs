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
using CyroLio.Helpers;
using TicketEnumerazioni;
using Xamarin.Forms;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J27–J33: interventions, their states, history, technicians, participation.</summary>
    public class InterventiTests
    {
        private static async Task<ListInterventoViewModel> ApriMieiInterventi()
        {
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<Xamarin.Forms.Page>(p => !(p is GarveLor.Pages.Login.SplashPage));
            await AppInProva.ApriMenu(MenuType.Assistenze);
            var pagina = await AppInProva.AttendiPagina<ListInterventoPage>();
            var vm = await Ui.RunAsync(() => (ListInterventoViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Interventi != null);
            return vm;
        }

        [Fact]
        public async Task J27_MieiInterventiRicercaChiusiECalendario()
        {
            var vm = await ApriMieiInterventi();
            var pagina = (ListInterventoPage)Ui.VisiblePage;
            Assert.Equal(new[] { "INT-0001" }, await Ui.RunAsync(() => vm.Interventi.Select(i => i.CodiceIntervento).ToArray()));

            await Ui.RunAsync(() => vm.FiltroRicerca = "nessuno");
            Assert.Empty(await Ui.RunAsync(() => vm.Interventi.ToList()));
            await Ui.RunAsync(() => vm.FiltroRicerca = "batteria");
            Assert.Single(await Ui.RunAsync(() => vm.Interventi.ToList()));
            await Ui.RunAsync(() => vm.FiltroRicerca = "");

            // Toolbar: calendar first, then the open/closed toggle.
            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems[1].Command));
            await AppInProva.Attendi(() => vm.VisualizzaChiusi && !vm.IsRefreshing && vm.Interventi.Any(i => i.CodiceIntervento == "INT-0004"));
            Assert.Equal("Interventi chiusi", await Ui.RunAsync(() => pagina.Title));

            await AppInProva.Esegui(await Ui.RunAsync(() => pagina.ToolbarItems[0].Command));
            var calendario = await AppInProva.AttendiPagina<CollegaPage>();
            var cvm = await Ui.RunAsync(() => (CollegaPageViewModel)calendario.BindingContext);
            await AppInProva.Attendi(() => cvm.Appointments != null);
            Assert.Contains(await Ui.RunAsync(() => cvm.InterventiCollega.ToList()), i => i.CodiceIntervento == "INT-0001");
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J28_InterventiViciniEntroIlRaggio()
        {
            // A GPS fix older than 20 minutes is no position.
            DeviceState.SetLocation("gps", 44.3536, 11.7147, timeUtc: DateTime.UtcNow.AddHours(-1));
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<Xamarin.Forms.Page>(p => !(p is GarveLor.Pages.Login.SplashPage));
            Ui.QueueAnswers("Ok");
            await AppInProva.ApriMenu(MenuType.InterventiVicini);
            await AppInProva.AttendiDialogo("Impossibile rilevare la posizione, verifica che la localizzazione sia attiva");

            // In Imola, 5 km: the two open interventions there; 100 km takes in Bologna too.
            DeviceState.SetLocation("gps", 44.36, 11.71);
            var pagina = await AppInProva.AttendiPagina<ListInterventiViciniPage>();
            var vm = await Ui.RunAsync(() => (ListInterventiViciniViewModel)pagina.BindingContext);
            await AppInProva.Esegui(vm.Refresh);
            await AppInProva.Attendi(() => vm.Interventi.Count > 0 && !vm.IsRefreshing);
            Assert.Equal(new[] { "INT-0001", "INT-0002" }, await Ui.RunAsync(() => vm.Interventi.Select(i => i.CodiceIntervento).OrderBy(c => c).ToArray()));
            await Ui.RunAsync(() => vm.DistanzaMassima = 100);
            await AppInProva.Attendi(() => vm.Interventi.Count == 4 && !vm.IsRefreshing);
            Assert.DoesNotContain(await Ui.RunAsync(() => vm.Interventi.ToList()), i => i.CodiceIntervento == "INT-0004");
            Assert.Empty(Ui.Errors);
        }

        /// <summary>Opens an intervention of the operator's own list, as a tap on it does.</summary>
        private static async Task<(InterventoPage, InterventoViewModel)> ApriIntervento(string codice, bool chiusi = false)
        {
            var lista = await ApriMieiInterventi();
            if (chiusi)
            {
                var elenco = (ListInterventoPage)Ui.VisiblePage;
                await AppInProva.Esegui(await Ui.RunAsync(() => elenco.ToolbarItems[1].Command));
                await AppInProva.Attendi(() => lista.Interventi.Any(i => i.CodiceIntervento == codice));
            }
            await AppInProva.Esegui(lista.Tap, await Ui.RunAsync(() => lista.Interventi.First(i => i.CodiceIntervento == codice)));
            var pagina = await AppInProva.AttendiPagina<InterventoPage>();
            return (pagina, await Ui.RunAsync(() => (InterventoViewModel)pagina.BindingContext));
        }

        /// <summary>The texts of the page's labels, as the screen shows them.</summary>
        private static Task<List<string>> Testi(Element elemento) => Ui.RunAsync(() =>
        {
            var testi = new List<string>();
            void Leggi(Element e)
            {
                if (e is Label l && l.Text != null)
                    testi.Add(l.Text);
                foreach (var figlio in ((IElementController)e).LogicalChildren)
                    Leggi(figlio);
            }
            Leggi(elemento);
            return testi;
        });

        /// <summary>The command of the toolbar button with that icon.</summary>
        private static Task<System.Windows.Input.ICommand> Pulsante(Page pagina, string icona) =>
            Ui.RunAsync(() => pagina.ToolbarItems.First(t => ((FileImageSource)t.IconImageSource).File.Contains(icona)).Command);

        /// <summary>The text the page shows for a state (the app's own texts, EnumStatoIntervento_n).</summary>
        private static Task<string> StatoMostrato(StatoIntervento stato) => Ui.RunAsync(() => StringGetter.GetString(stato));

        [Fact]
        public async Task J29_InterventoConLaSuaCentraleEIlSuoCliente()
        {
            var (pagina, vm) = await ApriIntervento("INT-0001");
            await AppInProva.Attendi(() => pagina.ToolbarItems.Count == 2);
            Assert.Equal("Sostituzione batteria centrale", await Ui.RunAsync(() => vm.Titolo));
            Assert.Contains(await StatoMostrato(StatoIntervento.AssegnatoATecnico), await Testi(pagina));

            await AppInProva.Esegui(await Pulsante(pagina, "action_centrale"));
            var centrale = (Page)(await AppInProva.AttendiPagina<Page>(p => p.Parent is GarveLor.Pages.Centrali.CentralePage)).Parent;
            Assert.Equal("ce000000-0000-4000-8000-000000001001", await Ui.RunAsync(() => ((GarveLor.ViewModels.Centrali.CentraleViewModel)centrale.BindingContext).IdCentrale.ToString()));
            await Ui.RunAsync(() => centrale.Navigation.PopAsync());

            await AppInProva.Esegui(await Pulsante(pagina, "action_cliente"));
            var cliente = await AppInProva.AttendiPagina<Xamarin.Forms.Page>(p => p.Parent is GarveLor.Pages.Clienti.ClientePage);
            Assert.Equal("101 • Panificio Verdi", await Ui.RunAsync(() => ((Xamarin.Forms.Page)cliente.Parent).Title));
            Assert.Empty(Ui.Errors);
        }
    }
}
