using System;
using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Ticket;
using GarveLor.Localization;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Ticket
{
    /// <summary>
    /// Gives the ticket detail base this page's alerts and the app's no-connection notice.
    /// </summary>
    public class TicketViewModel : TicketViewModelBase
    {
        private readonly Page _page;

        public TicketViewModel(Guid idTicket, Page page) : base(idTicket)
        {
            _page = page;
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
