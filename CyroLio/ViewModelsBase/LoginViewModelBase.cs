/*
 * Drives a login screen. On construction it loads the company list, preferring the online source
 * and falling back to a local copy, and preselects the company that matches saved credentials. The
 * Accedi command checks that username and password are filled, then runs Login with the selected
 * company's address, protocol and name. Login verifies the credentials through the online context,
 * initialises the unit of work, builds the current user, saves the credentials, navigates with
 * GoToRoot and starts or stops location logic by user role. IsRunning is shared state that
 * disables the command while work is in progress, and subclasses supply messages, navigation and
 * the battery check.
 */
using GalaSoft.MvvmLight;
using ModelProject;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using CyroLio.ViewModelsBase.Utente;

namespace CyroLio.ViewModelsBase
{
    public abstract class LoginViewModelBase : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// The loading task is started but not awaited, so the constructor returns before companies
        /// arrive; Aziende and AziendaSelezionata are filled later and announced through property
        /// change notifications. Passing true tries to restore the last saved login.
        /// </summary>
        protected LoginViewModelBase(bool caricaVecchie)
        {
            CaricaAziendeEDatiAccesso(caricaVecchie);
        }

        private async Task CaricaAziendeEDatiAccesso(bool caricaVecchie)
        {
            string host = null;
            int versioneProtocollo = 1;
            string nomeDitta = null;
            // Saved data is used only when flagged Salvate; otherwise caricaVecchie is reset so no
            // matching against the company list happens below. The saved refresh token goes
            // straight into the field that Login later passes to Init.
            if (caricaVecchie)
            {
                var datiAccesso = await CostantiApp.UnitOfWork.ProviderLocale.GetCredenziali();
                if (datiAccesso != null && datiAccesso.Salvate)
                {
                    Username = datiAccesso.Username;
                    host = datiAccesso.Host;
                    _refreshToken = datiAccesso.RefreshToken;
                    versioneProtocollo = datiAccesso.Protocollo;
                    nomeDitta = datiAccesso.NomeAzienda;
                }
                else caricaVecchie = false;
            }
            // A stored protocol of 0 is treated as protocol 1, the same default used when nothing
            // is restored.
            if (versioneProtocollo == 0) versioneProtocollo = 1;
            var aziende = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryAziende.GetAziendeTorlerix();
            var pointAziendeValide = aziende;
            // A null online result falls back to the locally cached list; a non-null one
            // overwrites that cache, so the local copy is the last list fetched successfully.
            if (aziende == null)
            {
                pointAziendeValide = await CostantiApp.UnitOfWork.ProviderLocale.GetAziende();
            }
            else
            {
                await CostantiApp.UnitOfWork.ProviderLocale.SetAziende(aziende);
            }

            // If both sources yield null, no list is set and the missing-connection handler runs
            // instead.
            if (pointAziendeValide != null)
            {
                Aziende = new ObservableCollection<AziendaEsportata>(pointAziendeValide);
                if (caricaVecchie)
                {
                    // A stored company name takes priority over the stored host. When the saved
                    // entry is not in the list, a placeholder with the saved host and protocol is
                    // appended but not selected, so the fallback below picks the first entry,
                    // which is the placeholder only if the list was otherwise empty.
                    if (!string.IsNullOrEmpty(nomeDitta))
                    {
                        if (!Aziende.Any(a => a.Nome == nomeDitta))
                            Aziende.Add(new AziendaEsportata { Indirizzo = host, VersioneProtocollo = versioneProtocollo, Nome = "Memorizzato 2" });
                        else
                            AziendaSelezionata = Aziende.First(a => a.Nome == nomeDitta);
                    }
                    else
                    {
                        // Without a stored name the match is by address instead, and the
                        // placeholder gets a different name.
                        if (!Aziende.Any(a => a.Indirizzo == host))
                            Aziende.Add(new AziendaEsportata { Indirizzo = host, VersioneProtocollo = versioneProtocollo, Nome = "Memorizzato" });
                        else
                            AziendaSelezionata = Aziende.First(a => a.Indirizzo == host);
                    }

                }
                // Ensures a selection whenever the list is non-empty; for example, a list of three
                // companies with no saved match selects the first.
                if (AziendaSelezionata == null && Aziende.Any())
                    AziendaSelezionata = Aziende.First();
            }
            else
            {
                await ShowInternetAssente();
            }
        }        

        #endregion

        #region Properties

        private string _username;
        /// <summary>
        /// Setters in this region return early when the value is unchanged, so assigning the same
        /// value raises no notification.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set
            {
                if (_username == value)
                    return;
                _username = value;
                RaisePropertyChanged(nameof(Username));
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password == value)
                    return;
                _password = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        private string _accessToken;
        private string _refreshToken;

        private bool _ricordami;


        private bool _isRunning;

        private ObservableCollection<AziendaEsportata> _aziende;
        public ObservableCollection<AziendaEsportata> Aziende
        {
            get { return _aziende; }
            set
            {
                if (_aziende == value)
                    return;
                _aziende = value;
                RaisePropertyChanged(nameof(Aziende));
            }
        }

        private AziendaEsportata _aziendaSelezionata;
        public AziendaEsportata AziendaSelezionata
        {
            get { return _aziendaSelezionata; }
            set
            {
                if (_aziendaSelezionata == value)
                    return;
                _aziendaSelezionata = value;
                RaisePropertyChanged(nameof(AziendaSelezionata));
            }
        }

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }

            set
            {
                if (_isRunning == value)
                    return;
                _isRunning = value;
                RaisePropertyChanged(nameof(IsRunning));
            }
        }

        /// <summary>
        /// A new RelayCommand is created on each read. It reports executable only while IsRunning
        /// is false, and ExeAccedi repeats that check itself before starting.
        /// </summary>
        public ICommand Accedi => new RelayCommand(ExeAccedi, () => !IsRunning);

        /// <summary>
        /// An empty username or password shows a fill-in-fields warning instead of logging in. This
        /// is the only caller of Login and always passes true for saving credentials.
        /// </summary>
        private async void ExeAccedi()
        {
            if (IsRunning) return;

            if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
            {
                // AziendaSelezionata is null only if no companies were loaded.
                if (AziendaSelezionata == null)
                {
                    await ShowInternetAssente();
                    return;
                }
                await Login(Username, Password, AziendaSelezionata.Indirizzo, true, 
                    AziendaSelezionata.VersioneProtocollo, AziendaSelezionata.Nome);
            }
            else
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_CompilaCampi"));
            }
        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Subclasses supply the platform UI: the no-connection notice, a titled message and
        /// navigation to the root page after a successful login.
        /// </summary>
        protected abstract Task ShowInternetAssente();
        protected abstract Task MostraMessaggio(string titolo, string messaggio);
        public abstract Task GoToRoot();
        #endregion

        #region Helpers
        /// <summary>
        /// Called only for operators, after location logic starts and the device reports
        /// permissions as granted.
        /// </summary>
        protected abstract Task VerificaOttimizzazioneBatteria();
        /// <summary>
        /// Protocol 2 first obtains access and refresh tokens with the credentials and then
        /// validates the login with them; other protocols validate directly without tokens. The
        /// username is lowercased before every later use, including the saved credentials.
        /// </summary>
        private async Task Login(string username, string password, string host, bool dataRicordare, int protocollo, string nomeAzienda)
        {
            IsRunning = true;
            username = username.ToLower();
            EsitoLogin esitoVerificaCredenziali = null;

            if (protocollo == 2)
            {
                var esito = await CostantiApp.UnitOfWork.ContestoOnline.Login(username, password, host);
                // Each listed failure shows its message and clears IsRunning before returning. Any
                // result not listed leaves the outcome null, which ends in the missing-connection
                // notice below.
                switch (esito.Item1)
                {
                    case JalleNix.LoginWithCredentialsResult.Successfull:
                        esitoVerificaCredenziali = await CostantiApp.UnitOfWork.ContestoOnline.IsLoginValid(username,
                            password, host, protocollo,
                            esito.Item2, esito.Item3);
                        // Tokens are kept in fields so Init can receive them; on other protocols
                        // the fields keep whatever was restored or set earlier.
                        _accessToken = esito.Item2;
                        _refreshToken = esito.Item3;
                        break;
                    case JalleNix.LoginWithCredentialsResult.WrongCredentials:
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreLogin"));
                        IsRunning = false;
                        return;
                    case JalleNix.LoginWithCredentialsResult.ServerUnreachable:
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_ServerNonRaggiungibile2"));
                        IsRunning = false;
                        return;

                    case JalleNix.LoginWithCredentialsResult.WifiUnreachable:
                        await ShowInternetAssente();
                        IsRunning = false;
                        return;
                }
            }
            else
            {
                esitoVerificaCredenziali = await CostantiApp.UnitOfWork.ContestoOnline.IsLoginValid(username, password, host, protocollo, null, null);
            }
            IsRunning = false;
            // A null outcome is treated as no connectivity. A failed one shows the server's
            // message, or a generic login error when that message is null.
            if (esitoVerificaCredenziali == null)
            {
                await ShowInternetAssente();
            }
            else if (esitoVerificaCredenziali.Riuscito)
            {
                // IsRunning is raised again for initialisation and saving and cleared just before
                // navigation.
                IsRunning = true;
                if (esitoVerificaCredenziali.Messaggio != null)
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), esitoVerificaCredenziali.Messaggio);
                }
                // Init receives a fixed company label rather than nomeAzienda. The operator flag
                // defaults to false when no user is returned.
                await CostantiApp.UnitOfWork.Init(username, password, host, "Memorizzato", _accessToken, _refreshToken, protocollo,
                    esitoVerificaCredenziali?.Utente?.IsOperatore ?? false);

                // The user view model combines the returned user with the locally stored filter
                // settings.
                var imp = await CostantiApp.UnitOfWork.ProviderLocale.GetFiltraggio();
                var utente = esitoVerificaCredenziali.Utente;
                CostantiApp.Utente = new UtenteViewModel(utente, imp);
                if (dataRicordare)
                {
                    // The saved tokens are read from CostantiApp after Init, not from the local
                    // fields. Salvate set to true lets the constructor restore this entry next
                    // time when asked to.
                    await CostantiApp.UnitOfWork.ProviderLocale.SetCredenziali(new DatiAccesso
                    {
                        Host = host,
                        Password = password,
                        RefreshToken = CostantiApp.RefreshToken,
                        AccessToken = CostantiApp.AccessToken,
                        Username = username,
                        Protocollo = protocollo,
                        NomeAzienda = nomeAzienda,
                        Salvate = true,
                        IsOperatore = utente.IsOperatore
                    });
                }
                IsRunning = false;
                await GoToRoot();
                
                // Location logic follows the user role: operators start it and, if permissions are
                // granted, get the battery-optimisation check; other users stop it when a device
                // provider exists.
                if (utente.IsOperatore)
                {
                    IsRunning = false;
                    await CostantiApp.UnitOfWork.StartLogicaLocation();
                    var permessoOk = await CostantiApp.UnitOfWork.ProviderDevice.LogicaPermessiOk();

                    if (permessoOk)
                        await VerificaOttimizzazioneBatteria();
                }
                else
                {
                    if (CostantiApp.UnitOfWork.ProviderDevice != null)
                        await CostantiApp.UnitOfWork.ProviderDevice.StopLocationLogic();
                }
            }
            else
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), esitoVerificaCredenziali.Messaggio ?? CostantiApp.ResourceManager.GetString("Messaggio_ErroreLogin"));
            }
        }
        #endregion
    }
}
