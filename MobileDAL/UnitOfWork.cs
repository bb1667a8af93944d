/*
 * Coordinates the app session around three providers: local storage, device information and an
 * online data provider. Init logs in the online provider, marks the session initialized and then
 * wires device events. Location updates are wired only for operators, and push-token updates are
 * always wired. The token is then sent to the server, which happens only once the session is
 * initialized, a token has arrived and the phone has an identifier. Logout reverses the saved
 * state. Helpers download remote files into local storage and, when the server lists new details,
 * update the stored host and protocol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Interfacce;
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using CyroLio;

namespace MobileDAL
{
    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Stamped onto every device-token payload sent by InviaToken.
        /// </summary>
        public const int VersioneApp = 5;
        public bool IsOperatore
        {
            get => _isOperatore;
            set => _isOperatore = value;
        }
        /// <summary>
        /// Location forwarding is wired only for operators. The token handler is wired for
        /// everyone, and it also attempts an immediate send.
        /// </summary>
        private void GestisciInformazioniPostLogin(bool isOperatore)
        {
            if (isOperatore)
            {
                GestisciRichiestaLocalizzazione();
            }
            GestisciRichiestaToken();
        }

        public string NomeAzienda { get; set; }
        public string Username { get; set; }

        /// <summary>
        /// Starts the device location logic, reads one location and forwards it to the server
        /// through ALocationRicevuta. Any exception is swallowed, so a missing location produces no
        /// error.
        /// </summary>
        private async Task ProvaAOttenereLocation()
        {
            try
            {                
                await _providerNotifiche.StartLocationLogic();
                InfoLocalizzazione info = await _providerNotifiche.GetInfoLocalizzazione();
                if (info != null)
                {
                    ALocationRicevuta(info);
                }
            }
            catch (Exception e)
            {
                                
            }
            
        }

        public bool Inizializzato
        {
            get => _inizializzato;
            set => _inizializzato = value;
        }

        public event InternetPresenteHandler InternetPresente;
        public bool InternetFunzionante { get; set; }

        /// <summary>
        /// The device provider is stored twice: as _providerNotifiche for the event wiring and as
        /// ProviderDevice for logout and location start. ContestoOnline is created here, but its
        /// repositories are used only after Init or InitBackground.
        /// </summary>
        public UnitOfWork(ILocalDataProvider locale, IProviderInfoDispositivo providerNotifiche)
        {
            _providerNotifiche = providerNotifiche;
            ProviderLocale = locale;
            ProviderDevice = providerNotifiche;
            ContestoOnline = new OnlineDataProvider();
        }

        void GestisciRichiestaLocalizzazione()
        {
            try
            {
                if (_providerNotifiche != null)
                {
                    _providerNotifiche.RicevutaLocation += ALocationRicevuta;
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// IsOperatore is checked when each location arrives, so locations that come in while the
        /// flag is false are dropped.
        /// </summary>
        void ALocationRicevuta(InfoLocalizzazione loc)
        {
            if (IsOperatore)
            {
                ContestoOnline.RepositoryUtenti.SetLocalizzazioneDispositivo(loc);
            }
        }


        public ILocalDataProvider ProviderLocale { get; set; }
        public IProviderInfoDispositivo ProviderDevice { get; set; }


        /// <summary>
        /// The handler is subscribed before the immediate send. A token that arrives later is still
        /// sent, and one that already exists goes out now.
        /// </summary>
        private void GestisciRichiestaToken()
        {
            try
            {
                if (
                    _providerNotifiche !=
                    null)
                {
                    _providerNotifiche.RicevutoTokenDevice += OnProviderNotificheOnRicevutoTokenDevice;
                    InviaToken();
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine(e.Message);
            }            
        }

        /// <summary>
        /// The esito flag is ignored; every token event simply retries the send, subject to
        /// InviaToken's conditions.
        /// </summary>
        private void OnProviderNotificheOnRicevutoTokenDevice(bool esito)
        {
            InviaToken();
        }

        /// <summary>
        /// Sends nothing until the session is initialized, the device has received a token and the
        /// phone identifier is known. Those cases only log "Login non effettuato". The phone
        /// identifier is written locally the first time a send goes through, and the token is sent
        /// on every qualifying call.
        /// </summary>
        void InviaToken()
        {
            if (_providerNotifiche == null)
            {
                return;
            }

            try
            {
                if (Inizializzato && _providerNotifiche.TokenRicevuto && _providerNotifiche.IdentificativoTelefono != null)
                {
                    //Cerca di inviare il Token                    
                    InformazioniTelefonoEsportate info = _providerNotifiche.GetTokenPiattaforma();
                    info.VersioneApp = VersioneApp;
                    info.Username = Username;

                    if (ProviderLocale != null && !infoLocaliSalvate)
                    {
                        ProviderLocale.SetInfoTelefonoLocali(new InformazioniTelefonoLocali()
                        {
                            IdentificativoTelefono = info.IdentificativoTelefono
                        });
                        infoLocaliSalvate = true;
                    }

                    _contestoOnline.RepositoryUtenti.SetTokenDispositivo(info);

                }
                else
                {
                    DebugHelper.WriteLine("Login non effettuato");
                }
            }
            catch (Exception)
            {
                DebugHelper.WriteLine("Errore nell invio del token al server");
                
            }
        }
        
        /// <summary>
        /// The same object as ProviderDevice. InviaToken returns at once when it is null.
        /// </summary>
        readonly IProviderInfoDispositivo _providerNotifiche;

        public IDataProvider ContestoOnline
        {
            get => _contestoOnline;
            set => _contestoOnline = value;
        }

        IDataProvider _contestoOnline;

        //Repositories
        IDataProvider _contestoLocale;

        bool _inizializzato;
        bool _isOperatore;

        /// <summary>
        /// Static, so it is shared by all UnitOfWork instances in the process. After one instance
        /// saves the phone identifier, the others skip that local write.
        /// </summary>
        static bool infoLocaliSalvate;

        /// <summary>
        /// _inizializzato becomes true only after ContestoOnline.Init finishes, so a token event
        /// raised during login does not send. Once it is true, GestisciInformazioniPostLogin
        /// attempts a send, and the InviaToken call at the end attempts another.
        /// </summary>
        public async Task Init(string username, string password, string indirizzo,
            string nomeazienda, string accessToken, string refreshToken, int versioneProtocollo, bool isOperatore)
        {            
            GetPasswordPerWeb(password);
            _isOperatore = isOperatore;
            await ContestoOnline.Init(username, password, indirizzo, accessToken, refreshToken, versioneProtocollo, true);
            Username = username;
            _inizializzato = true;
            NomeAzienda = nomeazienda;
            GestisciInformazioniPostLogin(_isOperatore);
            InviaToken();          
        }

        /// <summary>
        /// Logs in with false as the last argument and sets the initialized flag. It does not wire
        /// location or token events, does not send a token and leaves IsOperatore and Username
        /// unchanged.
        /// </summary>
        public async Task InitBackground(string username, string password, string indirizzo, string accessToken, string refreshToken, int versioneProtocollo)
        {
            await ContestoOnline.Init(username, password, indirizzo, accessToken, refreshToken, versioneProtocollo, false);            
            _inizializzato = true;            
        }

        private string GetPasswordPerWeb(string password)
        {             
            return Uri.EscapeDataString(CrittografaPasswordMobile(password));
        }

        /// <summary>
        /// Encrypts the password with AES through the mobile cryptography library and returns the
        /// bytes as Base64. It returns null on any exception.
        /// </summary>
        static string CrittografaPasswordMobile(string password)
        {
            try
            {                
                byte[] b = new CrittografiaMobileStandardProject.CrittografiaMobileStandard().
                    EseguiCrittografiaAes(password, "<CHIAVE_AES_PLACEHOLDER>");
                return Convert.ToBase64String(b);                
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// The initialized flag is cleared first, so token events raised during logout no longer
        /// send. Saved credentials are then marked not saved, and the filter settings are reset to
        /// defaults. The server is told to log out this device's token, and finally forced SSL and
        /// the stored tokens are cleared.
        /// </summary>
        public async Task Logout()
        {
            _inizializzato = false;
            await ProviderLocale.SetCredenziali(new DatiAccesso() {Salvate = false});
            ProviderLocale.SetFiltraggio(new ImpostazioniUtente() );


            if (ProviderDevice != null)
            {
                await ContestoOnline.RepositoryUtenti.EseguiLogoutSmartphone(ProviderDevice.GetTokenPiattaforma());
            }

            ConnettoreWeb.SslForzato = false;
            CostantiApp.SetTokens(null, null, false);
            
        }

        public async Task StartLogicaLocation()
        {
            if (ProviderDevice != null)
            {
                await ProviderDevice.StartLocationLogic();
            }
        }

        /// <summary>
        /// Returns the local path when the file is already there. Otherwise it resolves the path,
        /// downloads the URL and saves the bytes. If any step fails, it deletes whatever was
        /// written at the resolved path and returns null, so a partial file is not mistaken for a
        /// cached one.
        /// </summary>
        public async Task<string> OttieniPercorsoLocale(Guid idRiferimentoAggiuntivo, string url, string nomeFileOriginale)
        {
            if (await ProviderLocale.CheckFinalPathPlusData(idRiferimentoAggiuntivo, url, nomeFileOriginale) )
                return await ProviderLocale.GetFinalPathPlusData(idRiferimentoAggiuntivo, url, nomeFileOriginale);
            
            string pathDestination = null;
            try
            {                
                pathDestination = await ProviderLocale.GetFinalPathPlusData(idRiferimentoAggiuntivo, url,nomeFileOriginale);
                byte[] data = await ConnettoreWeb.DownloadUrlData(url);
                await ProviderLocale.SaveData(data, pathDestination);
                return pathDestination;
            }
            catch (Exception e)
            {
                if (pathDestination != null)
                {
                    await ProviderLocale.EliminaFile(pathDestination);
                }
                return null;                
            }
        }


        /// <summary>
        /// Finds the company by name first, or else by a previous address equal to the current
        /// host. SingleOrDefault throws on duplicate matches, and the empty catch turns that into
        /// no change. Example: Host "old" with a match whose IndirizzoPrecedente is "old" and
        /// Indirizzo is "new" sets Host to "new". Protocol is updated when the listed version is
        /// non-zero and different. Credentials are saved only if something changed.
        /// </summary>
        public async Task ControllaAggiornamentiHost(DatiAccesso dati)
        {
            try
            {
                List<AziendaEsportata> aziende = await ContestoOnline.RepositoryAziende.GetAziendeTorlerix();
                if (aziende == null || !aziende.Any())
                    return;
                AziendaEsportata azienda = aziende.SingleOrDefault(a => a.Nome == dati.NomeAzienda) ??
                                           aziende.SingleOrDefault(
                                               s => s.IndirizzoPrecedente == dati.Host && s.IndirizzoPrecedente != null);
                if (azienda != null)
                {
                    bool cambiato = false;
                    if (azienda.Indirizzo != null && azienda.Indirizzo != dati.Host)
                    {
                        dati.Host = azienda.Indirizzo;
                        cambiato = true;
                    }

                    if (azienda.VersioneProtocollo != 0
                        && azienda.VersioneProtocollo != dati.Protocollo)
                    {
                        dati.Protocollo = azienda.VersioneProtocollo;
                        cambiato = true;
                    }

                    if (cambiato)
                    {
                        await ProviderLocale.SetCredenziali(dati);
                    }
                }
            }
            catch
            {
            }


            


        }
    }
}
