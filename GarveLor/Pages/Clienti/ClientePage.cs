/*
 * Builds a tabbed page for one client with four tabs: info, centrali, interventi and ticket. Each
 * tab page is created and added in the constructor, but it only gets its binding context the first
 * time it appears. That context comes from the ClienteViewModel, which must already be this page's
 * BindingContext by then. On Android a tab gets only a selector icon. On other platforms it gets a
 * localized title and an icon that switches to a "_fill" variant while the tab is shown.
 */
using GarveLor.Pages.Centrali;
using System;
using Xamarin.Forms;


namespace GarveLor.Pages.Clienti
{
    public class ClientePage : TabbedPage
    {
        public ClientePage()
        {
            LoadTabs();
        }
        private void LoadTabs()
        {
            _infoTab = Device.RuntimePlatform == Device.Android ? LoadAndroidTab(new Pages.Clienti.Cliente.InfoClientePage(), "tab_info_selector") : LoadTab(new Pages.Clienti.Cliente.InfoClientePage(), Localization.TextResources.Tabs_Informazioni, "tab_info");
            _infoTab.Appearing += InfoAppearing;
            Children.Add(_infoTab);

            _centraliTab = Device.RuntimePlatform == Device.Android ? LoadAndroidTab(new Pages.Centrali.ListCentralePage(false), "tab_centrali_selector") : LoadTab(new Pages.Centrali.ListCentralePage(false), Localization.TextResources.MainTabs_Centrali, "tab_centrali");
            _centraliTab.Appearing += CentraliAppearing;
            Children.Add(_centraliTab);

            // Only on Android is the interventi page's title cleared, because that branch sets no
            // tab title.
            _interventiTab = Device.RuntimePlatform == Device.Android ? LoadAndroidTab(new Pages.Interventi.ListInterventoPage { Title = string.Empty }, "tab_interventi_selector") : LoadTab(new Pages.Interventi.ListInterventoPage(), Localization.TextResources.MainTabs_Interventi, "tab_interventi");
            _interventiTab.Appearing += InterventiAppearing;
            Children.Add(_interventiTab);

            _ticketTab = Device.RuntimePlatform == Device.Android ? LoadAndroidTab(new Pages.Ticket.ListTicketPage(), "tab_ticket_selector") : LoadTab(new Pages.Ticket.ListTicketPage(), Localization.TextResources.MainTabs_Ticket, "tab_ticket");
            _ticketTab.Appearing += TicketAppearing;
            Children.Add(_ticketTab);
        }

        Page LoadTab(Page tab, string title, string icon)
        {
            tab.Title = title;

            tab.IconImageSource = new FileImageSource { File = App.ConvertImage("Tab", icon) };
            // Appearing and Disappearing swap between the "_fill" icon and the plain one, so only
            // the shown tab carries the filled icon; both handlers stay attached for the page's
            // lifetime.
            tab.Appearing += (s, a) => tab.IconImageSource = new FileImageSource { File = App.ConvertImage("Tab", $"{icon}_fill") };
            tab.Disappearing += (s, a) => tab.IconImageSource = new FileImageSource { File = App.ConvertImage("Tab", icon) };

            return tab;
        }

        Page LoadAndroidTab(Page tab, string selector)
        {
            // The selector name is used as the file directly, without App.ConvertImage.
            tab.IconImageSource = new FileImageSource { File = selector };

            return tab;
        }

        bool _infoTabLoaded = false;
        Page _infoTab;
        private void InfoAppearing(object sender, EventArgs e)
        {
            // Runs the setup once per tab; later appearances keep the first context even if this
            // page's BindingContext changes afterwards.
            if (_infoTabLoaded)
                return;

            // Any BindingContext that is not a ClienteViewModel makes this cast throw.
            ViewModels.Clienti.ClienteViewModel model = (ViewModels.Clienti.ClienteViewModel)BindingContext;
            // The info tab shares the client's own view model instead of building a new one.
            _infoTab.BindingContext = model;

            _infoTabLoaded = true;
        }

        bool _centraliTabLoaded = false;
        Page _centraliTab;
        private void CentraliAppearing(object sender, EventArgs e)
        {
            if (_centraliTabLoaded)
                return;

            ViewModels.Clienti.ClienteViewModel model = (ViewModels.Clienti.ClienteViewModel)BindingContext;
            // The centrali list gets a fresh view model scoped to this client's Id, and the tab
            // page itself is passed in.
            _centraliTab.BindingContext = new ViewModels.Centrali.ListCentraliViewModel(_centraliTab, idCliente: model.Id);

            _centraliTabLoaded = true;
        }

        bool _interventiTabLoaded = false;
        Page _interventiTab;
        private void InterventiAppearing(object sender, EventArgs e)
        {
            if (_interventiTabLoaded)
                return;

            ViewModels.Clienti.ClienteViewModel model = (ViewModels.Clienti.ClienteViewModel)BindingContext;
            // The interventi list is scoped the same way, with the client's Id as the last
            // argument.
            _interventiTab.BindingContext = new ViewModels.Intereventi.ListInterventoViewModel(_interventiTab, null, model.Id);

            _interventiTabLoaded = true;
        }

        bool _ticketTabLoaded = false;
        Page _ticketTab;
        private void TicketAppearing(object sender, EventArgs e)
        {
            if (_ticketTabLoaded)
                return;

            ViewModels.Clienti.ClienteViewModel model = (ViewModels.Clienti.ClienteViewModel)BindingContext;
            // The ticket list is likewise built on first appearance and scoped by the client's Id.
            _ticketTab.BindingContext = new ViewModels.Ticket.ListTicketViewModel(_ticketTab, null, false, model.Id);

            _ticketTabLoaded = true;
        }
    }
}
