using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Login;
using GarveLor.Pages.Menu;
using GarveLor.ViewModels;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J1–J4: sign-in at launch, login, logout, notifications.</summary>
    public class SessioneTests
    {
        [Fact]
        public async Task J1_AccessoAutomaticoConCredenzialiSalvate()
        {
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            Assert.Contains(Ui.PagesShown, p => p is SplashPage);
        }

        private static async Task<LoginViewModel> Accedi(string utente, string password)
        {
            var pagina = await AppInProva.AttendiPagina<LoginPage>();
            var vm = (LoginViewModel)pagina.BindingContext;
            await AppInProva.Attendi(() => vm.AziendaSelezionata != null);
            await Ui.RunAsync(() =>
            {
                vm.Username = utente;
                vm.Password = password;
            });
            await AppInProva.Esegui(vm.Accedi);
            return vm;
        }

        [Fact]
        public async Task J2_AccessoDallaPaginaDiLoginOperatoreECliente()
        {
            await AppInProva.AvviaAsync();
            var vm = await Accedi(AppInProva.Operatore, AppInProva.PasswordOperatore);
            Assert.Equal(AppInProva.NomeAzienda, vm.AziendaSelezionata.Nome);
            await AppInProva.AttendiPagina<ListCentralePage>();
            var voci = (await AppInProva.VociMenu()).Select(v => v.MenuType).ToList();
            Assert.Contains(MenuType.Colleghi, voci);
            Assert.DoesNotContain(MenuType.Ticket, voci);

            await AppInProva.AvviaAsync();
            await Accedi(AppInProva.Cliente, AppInProva.PasswordCliente);
            await AppInProva.AttendiPagina<ListCentralePage>();
            voci = (await AppInProva.VociMenu()).Select(v => v.MenuType).ToList();
            Assert.Contains(MenuType.Ticket, voci);
            Assert.DoesNotContain(MenuType.Colleghi, voci);
        }
    }
}
