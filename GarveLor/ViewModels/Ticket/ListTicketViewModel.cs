using System;
using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Ticket;
using GalaSoft.MvvmLight.Command;
using GarveLor.Localization;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Ticket;
using GarveLor.ViewModels.Centrali;
using ModelProject;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Ticket
{
    public class ListTicketViewModel : ListTicketViewModelBase
    {
        private readonly Page _page;

        public ListTicketViewModel(Page page, Guid? idCentrale, bool hasCliente, Guid? idCliente)
            : base(idCentrale, hasCliente, idCliente: idCliente)
        {
            _page = page;

            // A RelayCommand built without a canExecute can always run, so only the page's binding
            // hides it.
            ShowAssistenza = new RelayCommand(ExeShowAssistenza);
        }

        /// <summary>
        /// The page offers this button only when PuoAprireTicket is set, which needs a panel id.
        /// </summary>
        private void ExeShowAssistenza()
        {
            var pagina = new AssistenzaCentralePage()
            {
                Title = TextResources.Tabs_Assistenza
            };
            // IdCentrale.Value throws InvalidOperationException when there is no panel id.
            pagina.BindingContext = new AssistenzaViewModel(IdCentrale.Value, pagina);
            // Not awaited, so a failed push is not observed.
            _page.Navigation.PushAsync(pagina);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        /// <summary>
        /// async void: the caller cannot await it, and an exception from the push is raised on the
        /// UI context instead of being returned.
        /// </summary>
        public override async void ExeTap(TicketEsportato ticket)
        {
            var ticketPage = new TicketPage() { Title = ticket.Titolo };
            ticketPage.BindingContext = new TicketViewModel(ticket.IdTicket, ticketPage);
            await _page.Navigation.PushAsync(ticketPage);
        }
    }
}
