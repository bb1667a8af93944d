using System.Linq;
using System.Threading.Tasks;
using Android.Headless;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Login;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>J1–J4: sign-in at launch, login, logout, notifications.</summary>
    public class SessioneTests
    {
        [Fact]
        public async Task J1_AccessoAutomaticoConCredenzialiSalvate()
        {
            var prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            Assert.Contains(Ui.PagesShown, p => p is SplashPage);
        }
    }
}
