/*
 * Provides data access through web services: it checks logins, obtains tokens and stores them in
 * CostantiApp, and builds the repositories that other code reads data through. Init must run
 * first, since it saves the credentials used by the parameterless Login and by IsAccountValid and
 * fills the repository properties. Protocol 2 builds the newer repositories, most of which get
 * only the host, and recovers from result code -100 during login checks; any other protocol number
 * uses the OldRepositories classes, which get username and encoded password. Passwords are
 * AES-encrypted and Base64-encoded before leaving the device.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ModelProject;
using Newtonsoft.Json;
using JalleNix;
using CyroLio;
using MobileDAL.OldRepositories;
using CrittografiaMobileStandardProject;


namespace MobileDAL
{
    /// <summary>
    /// implementa l'interfaccia verso i dati tramite webservice
    /// </summary>
    public class OnlineDataProvider : Interfacce.IDataProvider
    {
        /// <summary>
        /// Credentials and host saved by Init and reused by Login() and IsAccountValid; _password
        /// holds the plain password, which is encrypted again on each use.
        /// </summary>
        private string _username;
        private string _password;
        private string _host;
        /// <summary>
        /// 2 selects the newer repositories; any other value selects the OldRepositories ones.
        /// </summary>
        public int Protocollo { get; set; }
        /// <summary>
        /// Filled by Init only for protocol 2 when inizializzaParametriApplicazione is true; it is
        /// null if that request failed.
        /// </summary>
        public DatiAzienda DatiAzienda { get; set; }

        /// <inheritdoc />
        public OnlineDataProvider()
        {
            // A RepositoryAziende without a host is available even before Init; Init replaces it
            // only for protocol 2.
            RepositoryAziende = new RepositoryAziende();
        }




        public Interfacce.IRepositoryComandi RepositoryComandi { get; set; }
        public Interfacce.IRepositoryStorici RepositoryStorici { get; set; }
        public Interfacce.IRepositoryCentrali RepositoryCentrali { get; set; }
        public Interfacce.IRepositoryClienti RepositoryClienti { get; set; }
        public Interfacce.IRepositoryAziende RepositoryAziende { get; set; }
        public Interfacce.IRepositoryUtenti RepositoryUtenti { get; set; }
        public Interfacce.IRepositoryInteventi RepositoryInteventi { get; set; }
        public Interfacce.IRepositoryVeicoli RepositoryVeicoli { get; set; }
        /// <summary>
        /// Returns the login outcome for the given credentials, or null if anything throws. For
        /// protocol 2, result code -100 starts recovery: first the stored refresh token, if any,
        /// then a full credential login, each followed by a fresh GetEsitoLogin. The first result
        /// whose code is not -100 is returned with the current access token attached; if both
        /// attempts fail, the original result is returned.
        /// </summary>
        public async Task<EsitoLogin> IsLoginValid(string username, string password, string host, int protocollo, string accessToken = null, string refreshToken = null)
        {
            try
            {
                if (accessToken != null)
                    CostantiApp.SetAccessToken(accessToken, false);
                if (refreshToken != null)
                    CostantiApp.SetRefreshToken(refreshToken, false);
                // Cleared so that ConnettoreWeb.GetPath builds http URLs unless something during
                // this check sets it again.
                ConnettoreWeb.SslForzato = false;
                // The repositories receive the encrypted, URL-escaped form of the password.
                string web = GetPasswordPerWeb(password);

                if (protocollo == 2)
                {
                    RepositoryUtenti repo = new RepositoryUtenti(username, web, host);
                    var useSsl = await repo.GetSsl();
                    DebugHelper.WriteLine(useSsl ? "USO SSL" : "NON USO SSL");

                    EsitoLogin e = await repo.GetEsitoLogin();
                    if (e != null && e.CodiceRisultato == -100)
                    {
                        //proviamo refresh token
                        if (!string.IsNullOrWhiteSpace(CostantiApp.RefreshToken))
                        {
                            // Same refresh-and-store steps as
                            // ConnettoreWeb.RichiediNuovoAccessToken, done here through the local
                            // repository.
                            var l = await repo.LoginFromRefreshToken();
                            var accessToken2 = l.Item1;
                            var nuovoRefreshToken = l.Item2;

                            if (nuovoRefreshToken != null)
                            {
                                CostantiApp.SetTokens(accessToken2, nuovoRefreshToken, true);
                            }
                            else
                            {
                                CostantiApp.SetAccessToken(accessToken2, accessToken2 != null);
                            }
                            if (CostantiApp.AccessToken != null)
                            {
                                EsitoLogin e2 = await repo.GetEsitoLogin();
                                if (e2 != null && e2.CodiceRisultato != -100)
                                {
                                    e2.AccessToken = CostantiApp.AccessToken;
                                    return e2;
                                }
                            }

                        }
                        //token scaduto, o refresh non valido, proviamo con credenziali
                        var result = await Login(username, password, host);
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            if (CostantiApp.AccessToken != null)
                            {
                                EsitoLogin e2 = await repo.GetEsitoLogin();
                                if (e2 != null && e2.CodiceRisultato != -100)
                                {
                                    e2.AccessToken = CostantiApp.AccessToken;
                                    return e2;
                                }
                            }
                        }
                    }


                    // Reached when the code was not -100 or when both recovery paths failed; e may
                    // also be null here.
                    return e;
                }

                // Other protocol numbers use the old user repository, with no token recovery.
                var repo2 = new OldRepositories.OldRepositoryUtenti(username, web, host);

                var useSsl2 = await repo2.GetSsl();
                if (useSsl2)
                    DebugHelper.WriteLine("USO SSL");



                return await repo2.GetEsitoLogin();


            }
            catch (Exception e)
            {
                DebugHelper.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses the credentials saved by Init; before Init they are null.
        /// </summary>
        public async Task<(LoginWithCredentialsResult, string accessToken, string refreshToken)> Login() => await Login(_username, _password, _host);

        /// <summary>
        /// Encrypts the password (Base64, without URL escaping) and logs in through the new user
        /// repository; on Ok both tokens are stored in CostantiApp with true as the third argument.
        /// The result and tokens are returned even when the login is not Ok.
        /// </summary>
        public async Task<(LoginWithCredentialsResult, string accessToken, string refreshToken)> Login(string username, string password, string host)
        {
            string web = CrittografaPasswordMobile(password);
            RepositoryUtenti repo = new RepositoryUtenti(username, web, host);
            EsitoLoginApp esito = await repo.Login(username, web, host);
            if (esito.result == LoginWithCredentialsResult.Ok)
                CostantiApp.SetTokens(esito.accessToken, esito.refreshToken, true);

            return (esito.result, esito.accessToken, esito.refreshToken);
        }

        /// <summary>
        /// Saves the session data and tokens, then builds the repositories for the chosen protocol;
        /// it must run before the repository properties are used.
        /// </summary>
        public async Task Init(string username, string password, string host, string accessToken, string refreshToken, int protocollo, bool inizializzaParametriApplicazione = true)
        {
            _username = username;
            _password = password;
            _host = host;
            Protocollo = protocollo;
            CostantiApp.SetTokens(accessToken, refreshToken, false);
            string web = GetPasswordPerWeb(password);

            if (protocollo == 2)
            {
                RepositoryCentrali = new RepositoryCentrali(host);
                RepositoryClienti = new RepositoryClienti(host);
                RepositoryStorici = new RepositoryStorici(host);
                RepositoryComandi = new RepositoryComandi(username, web, host);
                RepositoryUtenti = new RepositoryUtenti(username, web, host);
                RepositoryInteventi = new RepositoryInterventi(_host);
                RepositoryVeicoli = new RepositoryVeicoli(_host);
                RepositoryAziende = new RepositoryAziende(_host);

                if (inizializzaParametriApplicazione)
                {
                    DatiAzienda = await RepositoryAziende.GetDatiAzienda();
                    // Deserializza returns null on any failure, so a default ParametriApp is
                    // stored instead of null.
                    CostantiApp.ParametriApp = await RepositoryAziende.GetParametriApp() ?? new ParametriApp();
                }

            }
            else
            {
                // This branch keeps RepositoryAziende as the host-less instance from the
                // constructor.
                RepositoryCentrali = new OldRepositoryCentrali(username, web, host);
                RepositoryClienti = new OldRepositoryClienti(username, web, host);
                RepositoryStorici = new OldRepositoryStorici(username, web, host);
                RepositoryComandi = new OldRepositoryComandi(username, web, host);
                RepositoryUtenti = new OldRepositoryUtenti(username, web, host);
                RepositoryInteventi = new OldRepositoryInterventi(username, web, host);
                RepositoryVeicoli = new OldRepositoryVeicoli(username, web, host);
            }

        }

        public void PulisciContesto()
        {

        }

        #region private methods

        /// <summary>
        /// Re-runs IsLoginValid with the saved credentials and current tokens; null means the check
        /// threw, as opposed to false for a rejected login.
        /// </summary>
        async Task<bool?> Interfacce.IDataProvider.IsAccountValid() => (await IsLoginValid(_username, _password, _host, Protocollo, CostantiApp.AccessToken, CostantiApp.RefreshToken))?.Riuscito;

        /// <summary>
        /// prepara la password per il web
        /// </summary>
        /// <param name="password"></param>
        private static string GetPasswordPerWeb(string password)
        {
            // Base64 output can contain +, / and =, which are escaped so the value survives in a
            // URL; a trailing == becomes %3D%3D.
            return Uri.EscapeDataString(CrittografaPasswordMobile(password));
        }


        /// <summary>
        /// AES-encrypts the password with the library and a fixed key, then returns the bytes as
        /// Base64; any exception yields null.
        /// </summary>
        private static string CrittografaPasswordMobile(string password)
        {
            try
            {
                var crypt = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
                return Convert.ToBase64String(crypt.EseguiCrittografiaAes(password, "<chiave-crittografia>"));


            }
            catch (Exception e)
            {
                return null;
            }
        }
        #endregion
    }
}
