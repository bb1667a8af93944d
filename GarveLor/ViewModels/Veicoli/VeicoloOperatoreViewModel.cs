using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Veicoli;
using GarveLor.Localization;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Veicoli
{
    /// <summary>
    /// Gives the vehicle base this page's alerts, yes/no confirmations and the app's no-connection
    /// notice.
    /// </summary>
    public class VeicoloOperatoreViewModel : VeicoloOperatoreViewModelBase
    {
        private readonly Page _page;

        public VeicoloOperatoreViewModel(Page page)
        {
            _page = page;
        }

        /// <summary>
        /// The vehicles page takes its title from this binding.
        /// </summary>
        public string PageTitle => TextResources.MainTabs_Veicoli;

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task<bool> ChiediConferma(string titolo, string messaggio)
        {
            // True when the user taps Si, false for No.
            return await _page.DisplayAlert(titolo, messaggio, TextResources.Si, TextResources.No);
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }
    }
}
