/*
 * Shows a ticket list, sends tapped items to the view model's Tap command, and may add an
 * assistance toolbar button.
 */
using GarveLor.ViewModels.Ticket;
using CyroLio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Ticket
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListTicketPage : ContentPage
    {
        public ListTicketPage()
        {
            InitializeComponent();
            Lista.ItemTapped += Tap;
        }
        /// <summary>
        /// Requires BindingContext to be a ListTicketViewModel; the tapped item itself becomes the
        /// command parameter.
        /// </summary>
        private void Tap(object sender, ItemTappedEventArgs e)
        {
            ((ListTicketViewModel)BindingContext).Tap.Execute(e.Item);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext == null)
                return;
            // The button needs both the view model's permission and the user's; a context of
            // another type gives null here and skips it.
            if ((BindingContext as ListTicketViewModel)?.PuoAprireTicket == true && CostantiApp.Utente.PuoCreareTicket)
            {
                var plus = new ToolbarItem { IconImageSource = App.ConvertImage("Action","action_assistenza")};
                plus.SetBinding(MenuItem.CommandProperty, "ShowAssistenza");
                ToolbarItems.Add(plus);
            }
        }
    }
}
