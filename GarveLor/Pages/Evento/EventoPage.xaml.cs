/*
 * Event detail page: it builds its XAML layout and can add a ticket-assistance toolbar button.
 * Tapping a list entry opens that entry natively.
 */
using Acr.UserDialogs;
using GarveLor.ViewModels.Centrali.Eventi;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Evento
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventoPage : ContentPage

    {
        public EventoPage(bool idClientePresente)
        {

            InitializeComponent();

            // The button is added only when the caller reports a client id and the current user
            // may create tickets.
            if (idClientePresente && CyroLio.CostantiApp.Utente.PuoCreareTicket)
            {
                var assistenzaEventoToolbarItem = new ToolbarItem();
                assistenzaEventoToolbarItem.IconImageSource = App.ConvertImage("Action", "action_assistenza");
                // The command is resolved by path against the page's BindingContext.
                assistenzaEventoToolbarItem.SetBinding(MenuItem.CommandProperty, nameof(EventoViewModel.ApriTicket));
                this.ToolbarItems.Add(assistenzaEventoToolbarItem);
            }
        }

        private void ListViewMenu_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Any exception, including a failed cast of the tapped item, is caught and ignored.
            try
            {
                ((InformazioniAggiuntiveEventoEsportatoViewModel)e.Item).ApriUrlNativamente();
            }
            catch (Exception)
            {

            }

        }
    }
}
