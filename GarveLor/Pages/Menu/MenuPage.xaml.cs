/*
 * Builds the app's side menu page: a header with logo and company name, and a list of entries
 * chosen from the current user's role and permissions. The constructor starts the async setup
 * without awaiting it. When the Protocollo value is not 2, no await is reached, so the whole setup
 * finishes before the constructor returns. When a menu entry is selected, its MenuType is passed
 * to the root page's NavigateAsync.
 */
using System;
using System.Threading.Tasks;
using CyroLio;
using Xamarin.Forms;
using GarveLor.Localization;

namespace GarveLor.Pages.Menu
{
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// Root page that receives the selected entry's MenuType for navigation.
        /// </summary>
        private readonly Root.RootPage _root;

        public MenuPage(Root.RootPage root, bool hasCentrali)
        {
            _root = root;
            InitializeComponent();

            // The returned task is discarded, so the caller never observes exceptions thrown by
            // the setup.
            _ = ConstructorAsync(hasCentrali);
        }

        private async Task ConstructorAsync(bool hasCentrali)
        {
            Title = "GarveLor";

            IconImageSource = App.ConvertImage(String.Empty,"icon");

            // The company logo and name are only used when Protocollo equals 2; otherwise the
            // header shows the default icon.
            if (CostantiApp.UnitOfWork.ContestoOnline.Protocollo == 2)
            {
                var LogoBase64 = CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.IconaAzienda;
                string Src = App.ConvertImage(String.Empty, "icon");
                if (!string.IsNullOrEmpty(LogoBase64))
                {
                    try
                    {
                        // The Base64 logo is saved as "icona.png" in the local root folder, and
                        // that file path becomes the image source; if saving throws, Src keeps the
                        // default icon.
                        await CostantiApp.UnitOfWork.ProviderLocale.WriteFileFromBase64("icona", LogoBase64, ".png");
                        Src = System.IO.Path.Combine(CostantiApp.UnitOfWork.ProviderLocale.GetRootFolder(), "icona.png");
                    }
                    catch (Exception ex)
                    {
                        // The default app icon stays in place when the logo cannot be written.
                        DebugHelper.WriteLine(ex);
                    }
                }

                LogoImmagine.Source = ImageSource.FromFile(Src);
                // The label keeps its XAML text "GarveLor" when the company name is null, empty or
                // whitespace.
                if (!string.IsNullOrWhiteSpace(CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.NomeAzienda))
                {
                    NomeAzienda.Text = CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.NomeAzienda;
                }
            }
            else
            {
                LogoImmagine.Source = App.ConvertImage(String.Empty, "icon");
            }

            // Entries are appended in the order they appear in the menu.
            var menuItem = new System.Collections.Generic.List<HomeMenuItem>
            {
            };

            // Non-operators always get Centrali; operators get it only when hasCentrali is true.
            if (!CostantiApp.Utente.IsOperatore || hasCentrali)
                menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Centrali, MenuType = MenuType.Centrale, Icon = App.ConvertImage("Menu", "menu_centrali") });

            if (App.Utente.PuoVisualizzareInfoInterventi)
                menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Interventi, MenuType = MenuType.Assistenze, Icon = App.ConvertImage("Menu", "menu_interventi") });

            // Operator-only entries: Colleghi, Qr and Permessi are always added here, and the
            // others depend on permissions.
            if (App.Utente.IsOperatore)
            {
                if (App.Utente.PuoVisualizzareInfoInterventi)
                    menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_InterventiVicini, MenuType = MenuType.InterventiVicini, Icon = App.ConvertImage("Menu", "menu_interventi") });

                if (App.Utente.PuoVisualizzareEventi)
                    menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Buffer, MenuType = MenuType.Buffer, Icon = App.ConvertImage("Menu", "menu_buffer") });

                if (App.Utente.PuoVisualizzareInfoClienti)
                    menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Clienti, MenuType = MenuType.Clienti, Icon = App.ConvertImage("Menu", "menu_clienti") });

                menuItem.Add(new HomeMenuItem() { Title = TextResources.ButInfo_Colleghi, MenuType = MenuType.Colleghi, Icon = App.ConvertImage("Menu", "menu_colleghi") });
                menuItem.Add(new HomeMenuItem() { Title = TextResources.ButInfo_Qr, MenuType = MenuType.Qr, Icon = App.ConvertImage("Menu", "menu_qr") });
                menuItem.Add(new HomeMenuItem() { Title = TextResources.ButInfo_Permessi, MenuType = MenuType.PermessiOperatore, Icon = App.ConvertImage("Menu", "menu_permessi") });

                if (App.Utente.GestioneVeicoliAbilitata)
                    menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Veicoli, MenuType = MenuType.Veicoli, Icon = App.ConvertImage("Menu", "menu_veicoli") });

                menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Loghi, MenuType = MenuType.Loghi, Icon = App.ConvertImage("Menu", "menu_impostazioni") });
            }

            // Ticket is offered only to non-operators who have the ticket permission.
            if (!App.Utente.IsOperatore && App.Utente.PuoVisualizzareInfoTicket)
                menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Ticket, MenuType = MenuType.Ticket, Icon = App.ConvertImage("Menu", "menu_ticket") });

            // Impostazioni and Logout are added for every user, so the list always has at least
            // two entries and menuItem[0] below exists.
            menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Impostazioni, MenuType = MenuType.Impostazioni, Icon = App.ConvertImage("Menu", "menu_impostazioni") });
            menuItem.Add(new HomeMenuItem() { Title = TextResources.MainTabs_Logout, MenuType = MenuType.Logout, Icon = App.ConvertImage("Menu", "menu_logout") });
           
            ListViewMenu.ItemsSource = menuItem;
            // The first entry is selected before the handler is attached, so this initial
            // selection does not trigger navigation. For example, an operator without hasCentrali
            // but with the interventions permission starts on Interventi.
            ListViewMenu.SelectedItem = menuItem[0];
            ListViewMenu.ItemSelected += async (sender, e) =>
            {
                // Returns without navigating when the selection is cleared to null.
                if (ListViewMenu.SelectedItem == null)
                    return;

                await _root.NavigateAsync(((HomeMenuItem)e.SelectedItem).MenuType);
            };
        }
    }
}
