/*
 * Tab bar whose tabs depend on the current user's rights. Operators get interventi when allowed,
 * buffer when allowed and QR; non-operators get interventi and tickets when allowed. Centrali
 * appears for non-operators and for operators who have centrali, and an "other" tab is always
 * added last. Init adds the tabs asynchronously after the constructor returns, so OnAppearing can
 * run before any tab exists. The two methods share _pushInAttesa so the optional start page is
 * pushed either by OnAppearing or, if no tab existed yet, by Init. Each tab is a PSSNavigationPage
 * whose icon switches to a filled variant while it is shown.
 */
using GarveLor.Localization;
using GarveLor.Pages;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Menu;
using GarveLor.ViewModels;
using GarveLor.ViewModels.Intereventi;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using CyroLio;
using static CyroLio.CostantiApp;
using GarveLor.ViewModels.Centrali.Eventi;
using GarveLor.ViewModels.Tecnico;
using GarveLor.Pages.Tecnico;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Centrali;
using GarveLor.ViewModels.Centrali;
using GarveLor.Pages.Ticket;
using GarveLor.ViewModels.Ticket;

namespace GarveLor.Pages.Root
{
    public class RootTabPage : TabbedPage
    {
        private Page _pageDaPush;
        private bool _mostratoMessaggioAccesso = false;
        /// <summary>
        /// Set by OnAppearing when it finds no tab yet; Init checks it after adding the tabs and
        /// does the deferred push.
        /// </summary>
        private bool _pushInAttesa = false;

        public RootTabPage(Page pageDaPush = null)
        {

            _pageDaPush = pageDaPush;
            // Not awaited: tabs are added only after CheckHasCentrali completes, so the page can
            // be shown, and appear, with no children. An exception in Init is not observed here.
            Init();
        }

        private async Task Init() {
            var hasCentrali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.CheckHasCentrali();
            // Non-operators always get the centrali tab; operators get it only when the check
            // reports centrali.
            if ( !CostantiApp.Utente.IsOperatore || hasCentrali ) {
                var paginaCentrali = new ListCentralePage( true );
                paginaCentrali.BindingContext = new ViewModels.Centrali.ListCentraliViewModel( paginaCentrali, null );
                Children.Add( LoadTab( paginaCentrali, TextResources.MainTabs_Centrali, "menu_centrali", true ) );
            }

            if ( App.Utente.PuoVisualizzareInfoInterventi ) {
                var paginaInterventi = new ListInterventoPage();
                paginaInterventi.BindingContext = new ListInterventoViewModel( paginaInterventi, null, null );
                // Passing false keeps the inner page's own title, while the tab itself shows
                // MainTabs_Interventi.
                Children.Add( LoadTab( paginaInterventi, TextResources.MainTabs_Interventi, "menu_interventi", false ) );
            }

            if ( App.Utente.IsOperatore ) {
                if ( App.Utente.PuoVisualizzareEventi ) {
                    var paginaBuffer = new ListEventoPage();
                    paginaBuffer.BindingContext = new ViewModels.Centrali.Eventi.ListEventiViewModel( Guid.Empty, true, paginaBuffer );
                    Children.Add( LoadTab( paginaBuffer, TextResources.MainTabs_Buffer, "menu_buffer", true ) );
                }
                // Unlike the buffer tab, the QR tab needs no right beyond being an operator.
                var paginaQr = new ScansioneQrCodePage();
                paginaQr.BindingContext = new ScansioneQrCodeViewModel( paginaQr );
                Children.Add( LoadTab( paginaQr, TextResources.MainTabs_Qr, "menu_qr", true ) );
            }

            if ( !App.Utente.IsOperatore && App.Utente.PuoVisualizzareInfoTicket ) {
                var paginaTicket = new ListTicketPage();
                paginaTicket.BindingContext = new ListTicketViewModel( paginaTicket, null, false, null );
                Children.Add( LoadTab( paginaTicket, TextResources.MainTabs_Ticket, "menu_ticket", true ) );
            }

            var paginaAltro = new IOSMenuAltroTab();
            paginaAltro.BindingContext = new IOSMenuAltroViewModel( paginaAltro );
            // Added for every user, so once Init gets past the check the bar holds at least this
            // tab.
            Children.Add( LoadTab( paginaAltro, TextResources.MainTabs_Altro, "menu_altro", true ) );

            // The page appeared before any tab existed: push the requested page now.
            if ( _pushInAttesa && CurrentPage != null ) {
                _pushInAttesa = false;
                // A NoTabPage is shown modally without animation, covering the tab bar; any other
                // page is pushed onto the current tab's stack.
                if ( _pageDaPush is NoTabPage noTabPageInAttesa )
                    await CurrentPage.Navigation.PushModalAsync( noTabPageInAttesa, false );
                else
                    await CurrentPage.Navigation.PushAsync( _pageDaPush );
            }

            // Runs only after the tabs and any deferred push are done.
            await SaveIconIfExist();

        }

        private async Task SaveIconIfExist() {

            // The icon is written only when the protocol value is 2 and the company data holds a
            // non-empty icon string. It is stored from base64 as a local file named "icona" with
            // extension ".png".
            if ( CostantiApp.UnitOfWork.ContestoOnline.Protocollo == 2 ) {

                var icona = CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.IconaAzienda;
                if ( !string.IsNullOrEmpty( icona ) ) {
                    await CostantiApp.UnitOfWork.ProviderLocale.WriteFileFromBase64( "icona", icona, ".png" );
                } 

            }

        }

        /// <summary>
        /// Every appearance with a current tab pushes the start page again, not only the first one.
        /// The push calls are not awaited, so the catch sees only exceptions thrown before they
        /// return a task.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MostraMessaggioAccesso();
            try {
                if ( _pageDaPush != null ) {
                    if ( CurrentPage == null ) {
                        _pushInAttesa = true;
                        return;
                    }
                    if ( _pageDaPush is NoTabPage noTabPage )
                        CurrentPage.Navigation.PushModalAsync( noTabPage, false );
                    else
                        CurrentPage.Navigation.PushAsync( _pageDaPush );
                }
            } catch ( Exception ex ) {

            }

        }

        private async Task MostraMessaggioAccesso() {

            if ( !_mostratoMessaggioAccesso && CostantiApp.Utente.IsOperatore ) {

                if ( !string.IsNullOrWhiteSpace( CostantiApp.ParametriApp?.MessaggioAccessoOperatore ) ) {
                    await Task.Delay( 2000 );
                    // The alert is raised on the selected tab, which must exist by the time the
                    // delay ends; otherwise the call throws and the flag below stays false.
                    await CurrentPage.DisplayAlert( CostantiApp.ResourceManager.GetString("TitoloMessaggio_Informazione"), CostantiApp.ParametriApp.MessaggioAccessoOperatore, Localization.TextResources.Ok );
                    await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.ConfermaLetturaMessaggioAccesso();
                }


            }

            _mostratoMessaggioAccesso = true;

        }

        /// <summary>
        /// Example: icon "menu_qr" gives the tab the "menu_qr" image, switching to "menu_qr_fill"
        /// while the tab is on screen. The inner page always keeps the plain icon, and it also
        /// takes the tab title when configurePageTitle is true.
        /// </summary>
        private PSSNavigationPage LoadTab(Page page, string title, string icon, bool configurePageTitle = true)
        {
            if(configurePageTitle)
                page.Title = title;
            page.IconImageSource = new FileImageSource
            {
                File = App.ConvertImage("Menu", icon)
            };

            var tab = new PSSNavigationPage(page)
            {
                Title = title,
                IconImageSource = new FileImageSource
                {
                    File = App.ConvertImage("Menu", icon)
                }
            };

            // The swap is tied to the navigation page appearing and disappearing, which is how the
            // selected tab shows the filled icon.
            tab.Appearing += (s, e) =>
            {
                tab.IconImageSource = new FileImageSource
                {
                    File = App.ConvertImage("Menu", icon + "_fill")
                };

            };

            tab.Disappearing += (s, e) =>
            {
                tab.IconImageSource = new FileImageSource
                {
                    File = App.ConvertImage("Menu", icon)
                };
            };

            return tab;

        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Copies the selected tab's title onto this page each time the selection changes.
            Title = CurrentPage.Title;
        }
    }
}
