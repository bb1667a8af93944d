/*
 * Runs app startup and the shared navigation helpers. The constructor sets the culture and
 * translated resources, shows the splash page and starts EseguiSelezioneFinestra. That method
 * reads saved credentials, checks the host, tries a login with a timeout, and then does one of
 * three things: opens the root page, leaves the splash page showing an error with its login button
 * visible, or opens the login page. UnitOfWork and Utente are static wrappers over CostantiApp, so
 * every page sees the same session. Push-notification open info is turned into a detail page shown
 * inside the root page. OnResume restarts the selection only from the splash page.
 */
using Interfacce;
using ModelProject;
using GarveLor.Localization;
using CyroLio;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using dotMorten.Xamarin.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// Every page's XAML is compiled and checked at build time (XamlC).
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace GarveLor
{    
    public partial class App
    {
        #region Variabili

        /// <summary>
        /// Set to true only after an automatic login from saved credentials succeeds in
        /// EseguiSelezioneFinestra.
        /// </summary>
        public static bool LoginDone { get; set; } = false;
        public static int AnimationSpeed = 250;

        /// <summary> Screen width </summary>
        public static double ScreenWidth;

        /// <summary> Screen height </summary>
        public static double ScreenHeight;

        /// <summary>
        ///     Serve per capire le notifiche e le apertura delle pagine dalle notifiche
        /// </summary>
        private readonly string _infoApertura;

        /// <summary>
        /// Tempo di attesa splash minimo
        /// </summary>
        private const int TempoAttesaMinimo = 5000;

        /// <summary>
        /// Cultura della app
        /// </summary>
        private static CultureInfo _ci;

        /// <summary>
        /// Risorse tradotte
        /// </summary>
        public static System.Resources.ResourceManager LocationDictionary { get; private set; }

        /// <summary>
        /// Pagina iniziale
        /// </summary>
        private readonly GarveLor.Pages.Login.SplashPage _splash;

        /// <summary>
        /// Base name of the .resx resources, resolved in the assembly that contains
        /// TranslateExtension when LocationDictionary is built in the constructor.
        /// </summary>
        private const string ResourceId = "GarveLor.Localization.TextResources";

        /// <summary>
        /// Assigned in the constructor before the window selection starts, because static helpers
        /// such as ApriPagina and ShowNetworkConnectionAlert reach MainPage only through
        /// CurrentApp.
        /// </summary>
        private static App _app;
        #endregion 

        #region Proprieta

        public static App CurrentApp => _app;

        /// <summary>
        /// Selezione finestra in corso
        /// </summary>
        internal Task SelezioneInCorso { get; set; }

        /// <summary>
        /// Reads and writes CostantiApp.Utente, so the user view model built after login is the
        /// same object other assemblies read; Logout sets it back to null.
        /// </summary>
        public static CyroLio.ViewModelsBase.Utente.UtenteViewModel Utente
        {
            get => CostantiApp.Utente;
            set => CostantiApp.Utente = value;
        }


        /// <summary>
        /// Queries the connectivity plugin on every read, so the value reflects the network state
        /// at the moment of the call.
        /// </summary>
        public static bool IsConnected => Plugin.Connectivity.CrossConnectivity.Current.IsConnected;

        public static bool UseRoundImages { get; set; }
        public static bool ForceSquareImages { get; set; }

        #endregion

        #region Costruttori

        /// <summary>
        /// Steps run in order: culture and resources first, then the unit of work, XAML resources,
        /// splash page and _app, because EseguiSelezioneFinestra runs synchronously up to its first
        /// await and already uses the splash view model, _splash and UnitOfWork.
        /// </summary>
        public App(IUnitOfWork uow, string infoApertura = null)
        {
            // Kept as the device culture exactly as ILocalize reports it; GetString uses this
            // value, not the normalized culture given to TextResources below.
            _ci = DependencyService.Get<GarveLor.Services.ILocalize>().GetCurrentCultureInfo();

            //nel caso in cui il viewmodel non sia stato constructo in precedenza, non facendo niente lo creo
            if (CostantiApp.SplashScreenViewModel == null)
                CostantiApp.SplashScreenViewModel = new ViewModels.SplashScreenViewModel();

            // On platforms other than UWP, the generated resources get a normalized culture, so
            // for example an "en-GB" device reads the en-US strings.
            if (Device.RuntimePlatform != Device.UWP)
                GarveLor.Localization.TextResources.Culture = GetStandardCulture(DependencyService.Get<GarveLor.Services.ILocalize>().GetCurrentCultureInfo());

            LocationDictionary = new System.Resources.ResourceManager(ResourceId, typeof(GarveLor.Localization.TranslateExtension).GetTypeInfo().Assembly);
            CostantiApp.ResourceManager = new ResourceManager();

            UnitOfWork = uow;
            _infoApertura = infoApertura;
            
            // Loads the App.xaml resources before any page is created, so pages can resolve shared
            // styles.
            InitializeComponent();
            
            _splash = new GarveLor.Pages.Login.SplashPage();
            MainPage = _splash;
            _app = this;
            
            // The task is kept so OnResume can tell whether a selection is still running before it
            // starts another one.
            SelezioneInCorso = EseguiSelezioneFinestra(UnitOfWork);
        }



        #endregion

        #region Metodi

        /// <summary>
        /// Only the two-letter language decides the result: any English culture becomes en-US and
        /// any Italian culture becomes it-IT; any other culture, such as "de-DE", is logged and
        /// returned unchanged.
        /// </summary>
        private CultureInfo GetStandardCulture(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "en":
                    return new CultureInfo("en-US");
                case "it":
                    return new CultureInfo("it-IT");
                default:
                    DebugHelper.WriteLine("Cultura:" + culture.TwoLetterISOLanguageName);
                    return culture;
            }
        }


        /// <summary>
        /// Seleziona quale finestra mostrare in base ai dati salvati
        /// </summary>
        /// <returns></returns>
        public async Task EseguiSelezioneFinestra(IUnitOfWork uow)
        {
            // The login button stays hidden while the attempt runs and is shown again only on the
            // two failure paths.
            CambiaVisibilitaBottoneLoginSplash(false);
            CambiaTestoSplash(TextResources.Splash_Leggo);
            // Measures the whole startup, so the iOS delay below tops up to the minimum splash
            // time instead of always adding it.
            Stopwatch tempo = Stopwatch.StartNew();
            bool isIOS = Device.RuntimePlatform == Device.iOS;
            //controllo se nella app ci sono già dei dati salvati
            DatiAccesso datiAccesso = await uow.ProviderLocale.GetCredenziali();
            
            // Both stay at their defaults when no credentials were saved or Salvate is false,
            // which leads straight to the login page at the end of the method.
            EsitoLogin esitoLogin = null;
            bool loginRiuscito = false;
            //controllo se il login è possibile
            if (datiAccesso != null && datiAccesso.Salvate)
            {
                CambiaTestoSplash(TextResources.Splash_VerificaHost);

                //controllo se l'host sia sia online che in locale è aggiornato con la nuova versione
                await uow.ControllaAggiornamentiHost(datiAccesso);

                CambiaTestoSplash(TextResources.Splash_Accesso);

                // Milliseconds passed to Task.Delay below.
                int timeout = 60000;
                //Facccio la login
                var loginTask = uow.ContestoOnline.IsLoginValid(datiAccesso.Username, datiAccesso.Password,
                    datiAccesso.Host, datiAccesso.Protocollo, datiAccesso.AccessToken, datiAccesso.RefreshToken);
                // Races the login against the delay. If the delay finishes first, esitoLogin stays
                // null and is handled like a missing connection. Reading Result does not block,
                // because WhenAny returned that task only after it completed.
                var primoCompletato = await Task.WhenAny(loginTask, Task.Delay(timeout));

                if (primoCompletato == loginTask)
                    esitoLogin = loginTask.Result;
                else
                    esitoLogin = null;
                
                //nel caso in cui non ci sia connessione mostro l'errore
                if (esitoLogin == null)
                {
                    // The splash page stays the main page with the login button visible, and the
                    // method returns. A later OnResume can then start the whole selection again.
                    CambiaTestoSplash(TextResources.Splash_Chiudi);
                    CambiaVisibilitaBottoneLoginSplash(true);
                    await _splash.DisplayAlert(TextResources.TitoloMessaggio_Errore ,TextResources.Messaggio_ConnessionePssAssente, TextResources.Ok);
                    return;
                }
                else if (esitoLogin.Riuscito) //nel caso in cui in la login sia riuscita
                {
                    loginRiuscito = true;
                }
                else
                {
                    // Credentials were rejected: same splash state as the connection failure, but
                    // with the wrong-credentials message.
                    CambiaTestoSplash(LocationDictionary.GetString("Splash_Chiudi"));
                    CambiaVisibilitaBottoneLoginSplash(true);
                    await _splash.DisplayAlert(TextResources.TitoloMessaggio_Errore, TextResources.Messaggio_CredenzialiErrate, TextResources.Ok);
                    return;
                }
            }

            // Reached only after a successful login, so datiAccesso and esitoLogin are both
            // non-null here.
            if (loginRiuscito) //nel caso in cui la software mi dia esito positivo
            {
                //ripasso l'access token
                if (esitoLogin.AccessToken != null)
                    datiAccesso.AccessToken = esitoLogin.AccessToken;

                // Init receives the constant "Memorizzato" in place of a host-name argument, and
                // the operator flag defaults to false when the login result carries no user.
                CambiaTestoSplash(TextResources.Splash_Scarico);
                //mi salvo i dati del utente nel unitofwork
                await UnitOfWork.Init(datiAccesso.Username,
                    datiAccesso.Password,
                    datiAccesso.Host,
                    "Memorizzato",
                    datiAccesso.AccessToken,
                    datiAccesso.RefreshToken,
                    datiAccesso.Protocollo,
                    esitoLogin?.Utente?.IsOperatore ?? false);

                var u = esitoLogin.Utente;
                // A server message is shown on the splash page and awaited before any other page
                // opens.
                if(esitoLogin.Messaggio != null)
                    await _splash.DisplayAlert("Attenzione!", esitoLogin.Messaggio, "Ok");

                // The filter settings read from local storage go into the new UtenteViewModel,
                // which the Utente setter stores in CostantiApp.
                var filtraggio = await UnitOfWork.ProviderLocale.GetFiltraggio();
                //creo il view model per l'utente
                Utente = new CyroLio.ViewModelsBase.Utente.UtenteViewModel(u, filtraggio);

                LoginDone = true;

                // The elapsed time is read before stopping, so it covers everything up to the user
                // view model. For example, 1800 ms elapsed on iOS gives a wait of 5000 − 1800 =
                // 3200 ms below.
                var elapsedMilliseconds = tempo.ElapsedMilliseconds;

                tempo.Stop();

                //Solo per IOS metto un ritardo cosi da dare modo alla cache di location di sistema di ricevere una nuova location
                // e di non mostrare schede oscurate della positura fornita dalla cache di location IOS
                if(isIOS && elapsedMilliseconds < TempoAttesaMinimo)
                {
                    CambiaTestoSplash(LocationDictionary.GetString("Splash_Finalizza"));
                    await Task.Delay(TimeSpan.FromMilliseconds(TempoAttesaMinimo -
                                                               elapsedMilliseconds));
                }

                //apro la pagina
                await ApriPagina(_infoApertura);

                //Se sono operatore inizio la logica di location
                if (CyroLio.CostantiApp.Utente.IsOperatore)
                {
                    // Runs after the pages are open: operators start the location logic, while
                    // other users stop any location logic on the device provider when one exists.
                    await CyroLio.CostantiApp.UnitOfWork.StartLogicaLocation();
                }
                else if (CyroLio.CostantiApp.UnitOfWork.ProviderDevice != null)
                {
                    await CyroLio.CostantiApp.UnitOfWork.ProviderDevice.StopLocationLogic();
                }
            }
            else
            {
                // Only reached when no saved credentials were used, because both failure branches
                // above return early. Passing true asks the login view model to load the previous
                // data.
                CreaFinestraLogin(true);
            }
        }



        /// <summary>
        /// Crea la finestra iniziale di login
        /// </summary>
        /// <returns></returns>
        public void CreaFinestraLogin(bool caricaDatiVecchi)
        {
            // Replaces MainPage with a navigation page around a new login page. caricaDatiVecchi
            // is true at startup and false after Logout, and the view model also receives the
            // device provider's test flag, so CostantiApp.UnitOfWork.ProviderDevice must be set.
            var loginPage = new Pages.Login.LoginPage()
            {
                Title = "GarveLor"
            };
            loginPage.BindingContext = new GarveLor.ViewModels.LoginViewModel(loginPage, caricaDatiVecchi, CostantiApp.UnitOfWork.ProviderDevice.InTest);

            MainPage = new GarveLor.Pages.Root.PSSNavigationPage(loginPage);
        }

        /// <summary>
        /// Apri la pagina di default della app, in caso di infoapertura con un riferimento su una notifica push, apre un'eventuale paigina del ticket/intervento/centrale/evento scelto.
        /// </summary>
        /// <param name="infoApertura">Informazione dell'apertura da notifica se presente.</param>
        public static async Task ApriPagina(string infoApertura)
        {
            // Stays null unless the notification info produced a page; the root page gets it
            // either way.
            Page pagina = null;

            if(!string.IsNullOrWhiteSpace(infoApertura))
                pagina = await ElaboraInfoApertura(infoApertura);

            //In iOS devo usare le tab
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the tab root page is built directly, without querying the centrali.
                CurrentApp.MainPage = new GarveLor.Pages.Root.RootTabPage(pagina);
            }
            else
            {
                //Se non ho centrali mostro l'assistenza, e se non l'ho abilitata mostro il buffer
                var hasCentrali = await UnitOfWork.ContestoOnline.RepositoryCentrali.CheckHasCentrali();
                // Non-operators, and operators who have centrali, get the Centrale menu. Otherwise
                // the first right held picks the menu: Assistenze, then Buffer, then Clienti. An
                // operator with none of these rights falls back to Colleghi. Example: an operator
                // with no centrali and no interventi right but with the eventi right gets Buffer.
                var menuType  = !Utente.IsOperatore || hasCentrali ? Pages.Menu.MenuType.Centrale 
                    : Utente.PuoVisualizzareInfoInterventi ? Pages.Menu.MenuType.Assistenze 
                    : Utente.IsOperatore && Utente.PuoVisualizzareEventi ? Pages.Menu.MenuType.Buffer
                        : Utente.IsOperatore && Utente.PuoVisualizzareInfoClienti ? Pages.Menu.MenuType.Clienti
                        : Utente.IsOperatore ? Pages.Menu.MenuType.Colleghi : Pages.Menu.MenuType.Impostazioni;

                var rootPage = new Pages.Root.RootPage(menuType, hasCentrali, pagina);

                CurrentApp.MainPage = rootPage;
            }
        }

        /// <summary>
        /// Rebuilds the default root page with no notification page. The returned task is not
        /// awaited, so the caller continues before MainPage changes.
        /// </summary>
        public static void GoToRoot()
        {
            ApriPagina(null);
        }
        
        /// <summary>
        /// Metodo ausiliario per l'elaborazione delle info di apertura, può ritornare una pagina o null nel caso in cui l'interrogazione di informazioni fallisca.
        /// </summary>
        /// <param name="infoApertura">Informazioni di apertura</param>
        /// <returns></returns>
        private static async Task<Page> ElaboraInfoApertura(string infoApertura)
        {
            try
            {
                // Expected format is a type prefix, a colon, then a Guid. Splitting with a limit
                // of 2 keeps any later colons inside the second part, and text with no colon gives
                // null.
                string[] stringhe = infoApertura.Split(new[] { ':' }, 2);
                if (stringhe.Length < 2)
                    return null;

                // The prefix is mapped to a notification type. A second part that is not a valid
                // Guid gives null before any repository call.
                var val = JalleNix.TipoNotificaPushExtensions.TryGetNotificaPushEnumFromPrefix(stringhe[0]);
                if (!Guid.TryParse(stringhe[1], out Guid id))
                    return null;

                Page pagina = null;

                // Every case that fails its permission check or finds no record breaks with pagina
                // still null, so ApriPagina opens the root page without a detail page.
                switch (val)
                {
                    case JalleNix.TipoNotificaPush.Evento:
                        if (!CostantiApp.Utente.PuoVisualizzareEventi)
                            break;

                        var evento = await UnitOfWork.ContestoOnline.RepositoryStorici.GetEvento(id);

                        if (evento == null)
                            break;

                        pagina = new GarveLor.Pages.Evento.EventoPage(evento.IdCliente != null)
                        {
                            Title = evento.NomeEvento
                        };
                        pagina.BindingContext = new GarveLor.ViewModels.Centrali.Eventi.EventoViewModel(evento, pagina);
                        break;

                    // This type is recognized but opens no page.
                    case JalleNix.TipoNotificaPush.Perimetrale:
                        break;

                    case JalleNix.TipoNotificaPush.Collega:
                        if (!CostantiApp.Utente.IsOperatore)
                            break;
                        
                        // Builds a record for the current user rather than loading one by the
                        // parsed id. Distance 0 and DateTime.MinValue are fixed values.
                        // IdOperatore.Value throws when it has no value, and the catch below then
                        // returns null.
                        var collega = new ModelProject.CollegaEsportato
                        {
                            Username = CostantiApp.Utente.Username,
                            Nome = CostantiApp.Utente.NomeCognome,
                            Distanza = 0,
                            UltimoAggiornamento = DateTime.MinValue,
                            NumeroTelefono = null
                        };
                        collega.IdOperatore = CostantiApp.Utente.IdOperatore.Value;
                        collega.IsReperibile = CostantiApp.Utente.IsReperibile;

                        var cmv = new CyroLio.ViewModelsBase.Centrali.Colleghi.CollegaViewModel(collega, true);
                        var cmpage = new Pages.Expand.CollegaPage{Title = cmv.Nome};
                        pagina = cmpage;
                        
                        var collegamodel = new ViewModels.Expand.CollegaPageViewModel(cmv, pagina);
                        pagina.BindingContext = collegamodel;
                        // The page is set to show one day.
                        cmpage.SetDayCount(1);
                        break;

                    // No permission check for this type: any user can open the central found by
                    // id.
                    case JalleNix.TipoNotificaPush.Centrale:
                        var centrale = await UnitOfWork.ContestoOnline.RepositoryCentrali.GetCentrale(id);

                        if (centrale == null)
                            break;

                        var paginaCentrale = new GarveLor.Pages.Centrali.CentralePage(centrale.IdCliente != null)
                        {
                            Title = centrale.ToString()
                        };
                        var centraleVm = new GarveLor.ViewModels.Centrali.CentraleViewModel(centrale, paginaCentrale);
                        paginaCentrale.BindingContext = centraleVm;

                        pagina = Device.RuntimePlatform == Device.iOS
                            ? (Page)new GarveLor.Pages.Centrali.NoTabPage(paginaCentrale){BindingContext = centraleVm} //Voglio che i dati della Page siano uguali a quella contenuta nel NoTabPage
                            : paginaCentrale;
                        break;

                    case JalleNix.TipoNotificaPush.Ticket:
                        if (!CostantiApp.Utente.PuoVisualizzareInfoTicket)
                            break;

                        var ticket = await UnitOfWork.ContestoOnline.RepositoryUtenti.GetTicket(id);

                        if (ticket == null)
                            break;

                        pagina = new GarveLor.Pages.Ticket.TicketPage
                        {
                            Title = ticket.Titolo
                        };
                        pagina.BindingContext = new GarveLor.ViewModels.Ticket.TicketViewModel(ticket.IdTicket, pagina);

                        break;

                    case JalleNix.TipoNotificaPush.Intervento:
                        if (!CostantiApp.Utente.PuoVisualizzareInfoInterventi)
                            break;

                        var intervento = await UnitOfWork.ContestoOnline.RepositoryUtenti.GetIntervento(id);

                        if (intervento == null)
                            break;

                        pagina = new GarveLor.Pages.Interventi.InterventoPage
                        {
                            Title = intervento.Titolo
                        };
                        var vm = new GarveLor.ViewModels.Intereventi.InterventoViewModel(intervento, pagina);
                        pagina.BindingContext = vm;
                        break;

                    case JalleNix.TipoNotificaPush.PermessoOperatore:
                        var permesso = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetPermessoOperatore(id);

                        if (permesso == null)
                            break;

                        pagina = new GarveLor.Pages.Permessi.PermessoOperatorePage
                        {
                            Title = CyroLio.Helpers.StringGetter.GetString(permesso.EnumTipoPermesso)
                        };
                        var pvm = new GarveLor.ViewModels.Permessi.PermessoOperatoreViewModel(pagina, permesso);
                        pagina.BindingContext = pvm;
                        break;

                    default:
                        // Reached for any other type value; the exception is caught below and
                        // becomes a null page.
                        throw new ArgumentOutOfRangeException();
                }

                return pagina;
            }
            catch (Exception e)
            {
                // Any failure, including repository and network errors, is logged and turned into
                // null, so opening from a notification falls back to the default root page.
                DebugHelper.WriteLine($"Errore durante l'elaborazione di info apertura: {e}");
                return null;
            }
        }

        /// <summary>
        /// Controlla la connessione di rete e mostra un messaggio di errore in caso di connessione mancante
        /// </summary>
        /// <param name="actionToExecuteIfConnected"></param>
        public static async Task ExecuteIfConnected(Func<Task> actionToExecuteIfConnected)
        {
            // The connectivity is checked once, before the action; the action is awaited only when
            // connected, otherwise the alert is shown instead.
            if (App.IsConnected) //if there is connection with internet
            {
                await actionToExecuteIfConnected();
            }

            else //if not connected to internet
            {
                await ShowNetworkConnectionAlert();
            }
        }
        private static async Task ShowNetworkConnectionAlert()
        {
            // Shows the alert on whatever page CurrentApp currently has as MainPage.
            await CurrentApp.MainPage.DisplayAlert(TextResources.NetworkConnection_Alert_Title,
                        TextResources.NetworkConnection_Alert_Message, TextResources.NetworkConnection_Alert_Confirm);
        }

        /// <summary>
        /// Order: delete the cached icon file, log out the unit of work, clear the shared user,
        /// then show the login page without the previous data.
        /// </summary>
        public async Task Logout()
        {
            await CyroLio.CostantiApp.UnitOfWork.ProviderLocale.EliminaFile("icona.png");
            
            await UnitOfWork.Logout();
            Utente = null;
            CreaFinestraLogin(false);
        }

        /// <summary>
        /// Shows the error on the page the caller passes in, not on MainPage.
        /// </summary>
        public static async Task ShowInternetAssente(Page p)
        {
            await p.DisplayAlert(TextResources.TitoloMessaggio_Errore, TextResources.Messaggio_InternetAssente, TextResources.Ok);
        }
        

        #endregion

        #region Statici

        /// <summary>
        /// Stored in CostantiApp, so setting it in the constructor makes the same unit of work
        /// visible to code that reads CostantiApp.UnitOfWork directly.
        /// </summary>
        public static IUnitOfWork UnitOfWork {
            get => CostantiApp.UnitOfWork; 
            set => CostantiApp.UnitOfWork = value; }

        /// <summary>
        /// Looks up the key with the culture saved in the constructor, which is the raw device
        /// culture.
        /// </summary>
        public static string GetString(string key)
        {
            return LocationDictionary.GetString(key, _ci);
        }


        /// <summary>
        /// Builds the platform-specific image path. Example with folder "Icons" and file "home":
        /// iOS gives "Icons/home.png" (or "home.png" when the folder is empty), Android gives just
        /// "home", and UWP gives "Images/Icons/home.png". Any other platform throws.
        /// </summary>
        public static string ConvertImage(string folder, string file)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    if (string.IsNullOrEmpty(folder))
                        return file + ".png";
                    else
                        return folder + "/" + file + ".png";
                case Device.Android:
                    return file;
                case Device.UWP:
                    return "Images/" + folder + "/" + file + ".png";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Coordinates take priority over the address when both are given. Returns true when a maps
        /// URI was opened, and false on platforms other than iOS and Android or when neither
        /// coordinates nor an address are given.
        /// </summary>
        public static async Task<bool> NavigaAdIndirizzo(string indirizzoNavigazione, string nomeNavi, double? latitudine, double? longitudine)
        {
            if (latitudine.HasValue && longitudine.HasValue)
            {
                // Invariant culture with six decimals keeps a dot separator whatever the device
                // locale, so 45.5 becomes "45.500000".
                string lat = latitudine.Value.ToString("0.000000", CultureInfo.InvariantCulture);
                string lon = longitudine.Value.ToString("0.000000", CultureInfo.InvariantCulture);

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                            // Apple Maps centers on the coordinates, with the encoded name as the
                            // pin label, or "pin" when no name is given.
                            Device.OpenUri(new Uri($"http://maps.apple.com/?ll={lat},{lon}&q=" + WebUtility.UrlEncode(nomeNavi ?? "pin")));
                        break;
                    case Device.Android:
                            // The Android geo URI centers on the point and repeats it in the
                            // query, followed by the encoded name in parentheses as the label.
                            Device.OpenUri(new Uri($"geo:{lat},{lon}?q={lat},{lon} ({WebUtility.UrlEncode(nomeNavi)})"));
                        break;
                    default:
                        return false;
                }

                return true;
            }

            else if (!string.IsNullOrEmpty(indirizzoNavigazione))
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        Device.OpenUri(new Uri($"http://maps.apple.com/?q={WebUtility.UrlEncode(indirizzoNavigazione)}"));
                        return true;
                    case Device.Android:
                        // With coordinates 0,0, the geo URI lets the maps app search for the
                        // encoded address text.
                        Device.OpenUri(new Uri($"geo:0,0?q={WebUtility.UrlEncode(indirizzoNavigazione)}"));
                        return true;
                    default:
                        return false;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Writes to the shared splash view model, which the constructor creates when it is
        /// missing.
        /// </summary>
        private void CambiaVisibilitaBottoneLoginSplash(bool visibilita)
        {
            CostantiApp.SplashScreenViewModel.LoginVisibile = visibilita;
        }

        /// <summary>
        /// Sets the status text on the same shared splash view model.
        /// </summary>
        private void CambiaTestoSplash(string testo)
        {
            CostantiApp.SplashScreenViewModel.Testo = testo;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Starts App Center with one key string holding the iOS and Android app identifiers,
            // and enables the Analytics and Crashes services.
            Microsoft.AppCenter.AppCenter.Start(
                "ios=<ios-app-secret>" +
                ";android=<android-app-secret>",
                typeof(Microsoft.AppCenter.Analytics.Analytics),
                typeof(Microsoft.AppCenter.Crashes.Crashes));
        }


        // Handle when your app resumes
        protected override void OnResume()
        {
            base.OnResume();
            // Sign-in runs again only while the splash is still the main page and no attempt is
            // running, for example after a failed attempt. Resuming from any other page leaves it alone.
            if (MainPage is Pages.Login.SplashPage && (SelezioneInCorso == null || SelezioneInCorso.IsCompleted))
                SelezioneInCorso = EseguiSelezioneFinestra(UnitOfWork);
        }
    }
}
