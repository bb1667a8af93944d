/*
 * Master-detail shell whose master is a menu and whose detail shows one navigation stack per menu
 * entry. NavigateAsync builds each stack the first time its menu type is requested and caches it
 * in Pages. It then makes that stack the detail, closes the menu on non-tablet devices and can
 * push an extra page onto it. The constructor starts NavigateAsync for the initial menu type
 * without awaiting it. When the page appears, an operator may be shown the configured access
 * message, and reading it is confirmed online.
 */
using System;
using GarveLor;
using GarveLor.Pages;
using GarveLor.Pages.Menu;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using GarveLor.Pages.Impostazioni;
using GarveLor.Statics;
using GarveLor.ViewModels.Impostazioni;
using GarveLor.Pages.Clienti;
using GarveLor.ViewModels.Veicoli;
using GarveLor.ViewModels.Permessi;
using GarveLor.ViewModels.Intereventi;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Permessi;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Tecnico;
using GarveLor.Pages.Veicoli;
using GarveLor.ViewModels.Tecnico;
using GarveLor.ViewModels.Ticket;
using GarveLor.Pages.Ticket;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels;
using CyroLio;
using static CyroLio.CostantiApp;

namespace GarveLor.Pages.Root  {
	public class RootPage : MasterDetailPage {
        private Page _paginaAperturaIniziale;
        /// <summary>
        /// One navigation stack per menu type, created on first request and reused afterwards, so a
        /// section keeps the pages pushed on it when the user switches away and comes back.
        /// </summary>
        private Dictionary<MenuType, NavigationPage> Pages { get; set; }

        /// <summary>
        /// Set at the end of MostraMessaggioAccesso whatever the outcome, so later appearances of
        /// this instance skip the message.
        /// </summary>
        private bool _mostratoMessaggioAccesso = false;

		public RootPage (MenuType menuType, bool hasCentrali, Page page = null)
		{
            _paginaAperturaIniziale = page;
            Pages = new Dictionary<MenuType, NavigationPage>();
            Master = new MenuPage(this, hasCentrali);
			Title = App.Utente.NomeCognome;
			// Not awaited, so the constructor returns once the method reaches its first await.
			// When page is null no await is reached and the whole call finishes before the
			// constructor returns.
			NavigateAsync (menuType, page);
		}


		/// <summary>
		/// iOS and Android get the bare name, while UWP and any other platform get a path with an
		/// extension. For example, "menu" becomes "Images/menu.png" on UWP and stays "menu" on iOS.
		/// </summary>
		public static string ConvertImage(string file)
		{
			switch (Device.RuntimePlatform)
			{
				case "iOS":
					return $"{file}";
				case "Android":
					return (file);
				case "UWP":
					return $"Images/{file}.png";
				default:
					return $"Images/{file}.png";
			}
		}

        /// <summary>
        /// Assigns the detail only while none exists, so it affects just the first stack ever
        /// built. NavigateAsync sets Detail again right after in every case.
        /// </summary>
        void SetDetailIfNull( Page page ) {
            if ( Detail == null && page != null ) {
                Detail = page;
            }
        }

		/// <summary>
		/// Each menu type maps to one list page wrapped in a PSSNavigationPage. The view model is
		/// set on that wrapper and also receives the wrapper as its first constructor argument.
		/// </summary>
		public async Task NavigateAsync(MenuType id, Page paginaDaPush = null) {
          
                // Only a type not yet cached builds a page; a repeated request reuses the cached
                // stack as it was left.
                if ( !Pages.ContainsKey( id ) ) {
                    // An exception thrown before Pages.Add is only logged and leaves the type
                    // uncached. TryGetValue then finds nothing, the detail stays unchanged, and
                    // the next request for the type tries to build it again.
                    try {
                        switch ( id ) {

                            case MenuType.Centrale:
                                var centrali = new PSSNavigationPage( new ListCentralePage( true ){
                                    Title = GarveLor.Localization.TextResources.MainTabs_Centrali
                                } );
                                centrali.BindingContext = new ListCentraliViewModel( centrali, null );
                                SetDetailIfNull( centrali );
                                Pages.Add( id, centrali );
                                break;

                            case MenuType.Buffer:
                                var eventi = new PSSNavigationPage( new ListEventoPage() {
                                    Title = GarveLor.Localization.TextResources.MainTabs_Buffer
                                } );
                                eventi.BindingContext = new ViewModels.Centrali.Eventi.ListEventiViewModel( Guid.Empty, true, eventi );
                                SetDetailIfNull( eventi );
                                Pages.Add( id, eventi );
                                break;

                            case MenuType.Assistenze:
                                // Unlike most cases, the inner page gets no Title here.
                                var interventi = new PSSNavigationPage(new ListInterventoPage());
                                interventi.BindingContext = new ListInterventoViewModel( interventi, null, null );
                                SetDetailIfNull( interventi );
                                Pages.Add( id, interventi );
                                break;

                            case MenuType.Ticket:
                                var ticket = new PSSNavigationPage(new ListTicketPage() { Title = GarveLor.Localization.TextResources.MainTabs_Ticket });
                                ticket.BindingContext = new ListTicketViewModel( ticket, null, false, null );
                                SetDetailIfNull( ticket );
                                Pages.Add( id, ticket );
                                break;

                            case MenuType.Colleghi:
                                var colleghi = new PSSNavigationPage( new ListColleghiView(){
                                    Title = GarveLor.Localization.TextResources.ButInfo_Colleghi
                                });
                                colleghi.BindingContext = new ListColleghiViewModel( colleghi );
                                SetDetailIfNull( colleghi );
                                Pages.Add( id, colleghi );
                                break;

							case MenuType.Qr:
								var qr = new PSSNavigationPage( new ScansioneQrCodePage() {
									Title = GarveLor.Localization.TextResources.ButInfo_Qr
								} );
								qr.BindingContext = new ScansioneQrCodeViewModel( qr );
								SetDetailIfNull( qr );
								Pages.Add( id, qr );
								break;

                            case MenuType.Impostazioni:
                                var imposta = new PSSNavigationPage(new ImpostazioniPage(){
                                    Title = GarveLor.Localization.TextResources.MainTabs_Impostazioni
                                });
                                imposta.BindingContext = new ImpostazioniUtenteViewModel( imposta );
                                SetDetailIfNull( imposta );
                                Pages.Add( id, imposta );
                                break;

                            // Logout builds no page and returns before the detail is touched, so
                            // the current section stays displayed while the app logs out.
                            case MenuType.Logout:
                                ExeLogout();
                                return;

                            case MenuType.Loghi:
                                var loghi = new PSSNavigationPage(new LoghiPage(){
                                    Title = GarveLor.Localization.TextResources.MainTabs_Loghi
                                });
                                loghi.BindingContext = new LoghiViewModel( loghi );
                                SetDetailIfNull( loghi );
                                Pages.Add( id, loghi );
                                break;

                            case MenuType.Clienti:
                                var clientiView = new PSSNavigationPage( new ListClientiPage(){
                                    Title = GarveLor.Localization.TextResources.MainTabs_Clienti
                                });
                                clientiView.BindingContext = new ViewModels.Clienti.ListClientiViewModel( clientiView );
                                SetDetailIfNull( clientiView );
                                Pages.Add( id, clientiView );
                                break;

                            case MenuType.InterventiVicini:
                                var iViciniView = new PSSNavigationPage( new ListInterventiViciniPage(){
                                    Title = GarveLor.Localization.TextResources.MainTabs_InterventiVicini
                                });
                                iViciniView.BindingContext = new ViewModels.Intereventi.ListInterventiViciniViewModel( iViciniView );
                                SetDetailIfNull( iViciniView );
                                Pages.Add( id, iViciniView );
                                break;

                            case MenuType.PermessiOperatore:
                                var permessiOperatoreView = new PSSNavigationPage( new ListPermessiOperatorePage(){
                                    Title = GarveLor.Localization.TextResources.MainTabs_PermessiOperatore
                                });
                                permessiOperatoreView.BindingContext = new ViewModels.Permessi.ListPermessiOperatoreViewModel( permessiOperatoreView );
                                SetDetailIfNull( permessiOperatoreView );
                                Pages.Add( id, permessiOperatoreView );
                                break;

                            case MenuType.Veicoli:
                                var veicoloOperatoreView = new PSSNavigationPage( new VeicoloOperatorePage() );
                                veicoloOperatoreView.BindingContext = new ViewModels.Veicoli.VeicoloOperatoreViewModel( veicoloOperatoreView );
                                SetDetailIfNull( veicoloOperatoreView );
                                Pages.Add( id, veicoloOperatoreView );
                                break;

                        }
                    } catch ( Exception ex ) {
                        DebugHelper.WriteLine( ex );
                    }
                }

                // Reached for cached and newly built stacks alike. A type with no case in the
                // switch, or whose build failed, yields null and the method returns without
                // changing anything.
                Pages.TryGetValue( id, out var newPage );
                if ( newPage == null )
                    return;

                Detail = newPage;

                // On any idiom other than tablet the menu is closed after a choice; on tablets its
                // visibility is left as it was.
                if ( Device.Idiom != TargetIdiom.Tablet )
                    IsPresented = false;

                // The extra page goes on top of whatever the shown stack already holds. A failed
                // push is swallowed, leaving the section displayed without it.
                if ( paginaDaPush != null ) {
                    try {
                        // The cast holds because Detail was just set from Pages, and every value
                        // added there is a PSSNavigationPage.
                        await ( ( PSSNavigationPage )Detail ).PushAsync( paginaDaPush );
                    } catch ( Exception ) { }
                }
            
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
			// Not awaited, so OnAppearing returns at once while the message waits its delay.
			MostraMessaggioAccesso();
        }

		/// <summary>
		/// Shown only to operators and only when the configured message is not blank; a null
		/// ParametriApp counts as blank. The flag is set only after the awaits finish, so an
		/// appearance during the delay or while the alert is open runs the check again.
		/// </summary>
		private async Task MostraMessaggioAccesso() {

            if ( !_mostratoMessaggioAccesso && CostantiApp.Utente.IsOperatore ) {

                if ( !string.IsNullOrWhiteSpace( CostantiApp.ParametriApp?.MessaggioAccessoOperatore ) ) {
                    // The alert appears two seconds after the page does.
                    await Task.Delay( 2000 );
                    await DisplayAlert( CostantiApp.ResourceManager.GetString( "TitoloMessaggio_Informazione"), CostantiApp.ParametriApp.MessaggioAccessoOperatore, Localization.TextResources.Ok );
                    // Runs only after the user dismisses the alert. If it throws, the flag below
                    // is not set and the message is shown again on the next appearance.
                    await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.ConfermaLetturaMessaggioAccesso();
                }


            }

            _mostratoMessaggioAccesso = true;

        }

        private void ExeLogout()
        {
            App.CurrentApp.Logout();
        }

    }
}
