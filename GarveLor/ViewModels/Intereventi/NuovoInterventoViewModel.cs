/*
 * Forms side of the new-intervention form: the client and central ids go to the base class, and
 * this class supplies alerts, a yes/no confirmation, the offline notice and going back by popping
 * the page.
 */
using System.Threading.Tasks;
using GarveLor.Localization;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Intereventi
{
    public class NuovoInterventoViewModel : NuovoInterventoViewModelBase
    {
        readonly Page _page;

        public NuovoInterventoViewModel(Page page, System.Guid idCliente, System.Guid idCentrale) : base(idCliente, idCentrale)
        {
            _page = page;
        }

        /// <summary>
        /// Icon for the send button, resolved through App.ConvertImage.
        /// </summary>
        public string IconSend => App.ConvertImage("Action", "action_invia");

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task<bool> ChiediConferma(string titolo, string messaggio)
        {
            // True when Si is tapped, false for No.
            return await _page.DisplayAlert(titolo, messaggio, TextResources.Si, TextResources.No);
        }

        protected override async Task GoBack()
        {
            // Unlike the other view models here, going back is awaited, so callers continue only
            // after the pop completes.
            await _page.Navigation.PopAsync();
        }
    }
}
