using System.Threading.Tasks;
using CyroLio;
using CyroLio.ViewModelsBase;
using GarveLor.Helpers;
using GarveLor.Localization;
using GarveLor.Pages.Login;
using Xamarin.Forms;

namespace GarveLor.ViewModels
{
    public class LoginViewModel : LoginViewModelBase
    {
        private readonly Page _page;

        /// <summary>
        /// caricaDatiVecchi goes to the base; only the page is kept here, for alerts.
        /// </summary>
        public LoginViewModel(LoginPage page, bool caricaDatiVecchi, bool inTest) : base(caricaDatiVecchi)
        {
            _page = page;
        }

        public override async Task GoToRoot()
        {
            // Once this returns, alerts use App.CurrentApp.MainPage rather than _page, as
            // VerificaOttimizzazioneBatteria does.
            await App.ApriPagina(null);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        /// <summary>
        /// Runs after GoToRoot, so the question is asked on the root page, the login page being
        /// gone. CheckIsEnableBatteryOptimizations is true when the app is already exempt.
        /// </summary>
        protected override async Task VerificaOttimizzazioneBatteria()
        {
            var batteria = DependencyService.Get<IBatteryInfo>();
            // With no service registered for this platform, or the app already exempt, there is
            // nothing to ask.
            if (batteria == null || batteria.CheckIsEnableBatteryOptimizations())
                return;

            // The text is looked up by key in the shared ResourceManager, not through
            // TextResources; StartSetting runs only when the answer is Si.
            if (await App.CurrentApp.MainPage.DisplayAlert(TextResources.TitoloMessaggio_Attenzione, CostantiApp.ResourceManager.GetString("Messaggio_OttimizzazioneBatteria"), TextResources.Si, TextResources.No))
                batteria.StartSetting();
        }
    }
}
