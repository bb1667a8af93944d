/*
 * Client-side data access for a user's account, tickets, interventions, device location and
 * operator permissions, calling a web API at a host fixed in the constructor. Most methods build a
 * query string or command object and hand it to the ConnettoreWeb helpers, returning the
 * deserialized result or the raw reply text. Login and GetEsitoLogin use HttpClient directly and
 * map HTTP status codes to their own result values. GetSsl stores its probe result in the shared
 * static ConnettoreWeb.SslForzato flag; both login methods call it before contacting the token
 * endpoint, and EseguiLogoutSmartphone resets the flag to false. Bearer and refresh tokens are
 * read from the static Pss values, not held here.
 */
using Interfacce;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using ModelProject.Bidirezionalita;
using JalleNix;
using Pss = CyroLio.CostantiApp;
using TicketEnumerazioni;

namespace MobileDAL
{
    public class RepositoryUtenti : IRepositoryUtenti
    {

        private readonly string _host;
        /// <summary>
        /// Written into outgoing reports by SendSegnalazioni and into every analytics event as the
        /// acting user.
        /// </summary>
        private readonly string _username;
        private readonly string _password;
        /// <summary>
        /// Created once and reused by DeserializeJson for every direct HttpClient response.
        /// </summary>
        private readonly JsonSerializer _jsonSerializer;

        public RepositoryUtenti(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;

            _jsonSerializer = JsonSerializer.CreateDefault();
        }

        /// <summary>
        /// Deserializes straight from the response stream through a JsonTextReader, so the body is
        /// never buffered as a single string; all three readers are disposed when the method
        /// returns.
        /// </summary>
        private async Task<T> DeserializeJson<T>(HttpResponseMessage response)
        {
            using (var stream = await response.Content.ReadAsStreamAsync())
            using (var streamReader = new StreamReader(stream))
            using (var jsonTextReader = new JsonTextReader(streamReader))
            {
                return _jsonSerializer.Deserialize<T>(jsonTextReader);
            }
        }

        /// <summary>
        /// A 401 maps to Riuscito false with CodiceRisultato -100, which lets callers tell a
        /// rejected token apart from a failure, which yields null. Any other non-success status
        /// throws at EnsureSuccessStatusCode and is turned into null by the catch.
        /// </summary>
        public async Task<EsitoLogin> GetEsitoLogin()
        {
            try
            {
                // A new client is built per call, carrying the current Pss.AccessToken as a Bearer
                // header and a 60 second timeout.
                HttpClient client = new HttpClient
                {
                    Timeout = TimeSpan.FromSeconds(60),
                    DefaultRequestHeaders = { Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Pss.AccessToken) }
                };




                // versProt=2 is sent with every call.
                HttpResponseMessage response = await client.GetAsync(ConnettoreWeb.GetPath("GetEsitoLogin", "api/UtenteApi", _host, "versProt=2")).ConfigureAwait(false);


                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return new EsitoLogin { Riuscito = false, CodiceRisultato = -100 };
                }




                response.EnsureSuccessStatusCode();

                return await DeserializeJson<EsitoLogin>(response);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine("Errore:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses the host argument instead of _host, so credentials can be tried against a host
        /// other than the constructor's. Status mapping: success gives Granted with the tokens, 400
        /// gives Denied, 502 gives InvalidUrl, and any other status or any exception gives
        /// NotConnected.
        /// </summary>
        public async Task<EsitoLoginApp> Login(string username, string password, string host)
        {
            try
            {
                // Runs the SSL probe for this host so SslForzato matches it before the token
                // request; the probe's result is not checked.
                await GetSsl(host);

                // Password-grant fields, sent form-urlencoded in the POST body.
                Dictionary<string, string> tokenDetails = new Dictionary<string, string>
                {
                    { "grant_type", "password" },
                    { "username", username },
                    { "password", password },
                };

                var client = new HttpClient();
                client.Timeout = TimeSpan.FromSeconds(60);
                HttpContent tokenRequestContent = new FormUrlEncodedContent(tokenDetails);

                var response = await client.PostAsync(ConnettoreWeb.GetPath("login", "api", host), tokenRequestContent).ConfigureAwait(false);


                if (response.IsSuccessStatusCode)
                {
                    EsitoLoginApi esitoLogin = await DeserializeJson<EsitoLoginApi>(response);

                    // A success body without tokens still yields Granted, with null tokens.
                    return new EsitoLoginApp(LoginWithCredentialsResult.Granted, esitoLogin?.access_token, esitoLogin?.refresh_token);
                }


                if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    return new EsitoLoginApp(LoginWithCredentialsResult.Denied, null, null);

                if (response.StatusCode == System.Net.HttpStatusCode.BadGateway)
                    return new EsitoLoginApp(LoginWithCredentialsResult.InvalidUrl, null, null);

                return new EsitoLoginApp(LoginWithCredentialsResult.NotConnected, null, null);

            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine("Errore:" + ex.Message);
                return new EsitoLoginApp(LoginWithCredentialsResult.NotConnected, null, null);
            }



        }

        /// <summary>
        /// Property names match the token response's snake_case fields, so Newtonsoft binds them
        /// without attributes.
        /// </summary>
        public class EsitoLoginApi
        {
            public string access_token { get; set; }

            public string refresh_token { get; set; }
        }
        /// <summary>
        /// Exchanges Pss.RefreshToken for a new token pair at _host. A null reply or any exception
        /// yields (null, null), so callers must check both values before replacing the stored
        /// tokens.
        /// </summary>
        public async Task<(string accessToken, string refreshToken)> LoginFromRefreshToken()
        {
            try
            {

                await GetSsl();

                Dictionary<string, string> tokenDetails = new Dictionary<string, string>
                {
                    { "grant_type", "refresh_token" },
                    { "refresh_token", Pss.RefreshToken },
                };

                var response = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("login", "api", _host), tokenDetails, 60, false);

                if (response != null)
                {
                    // Missing fields in the reply give null entries in the tuple rather than an
                    // exception.
                    EsitoLoginApi esitoLogin = JsonConvert.DeserializeObject<EsitoLoginApi>(response);

                    return (esitoLogin?.access_token, esitoLogin?.refresh_token);
                }

                return (null, null);                
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine("Errore:" + ex.Message);
                return (null, null);
            }
        }

        public async Task ConfermaLetturaMessaggioAccesso()
        {
            // The POST carries an empty form; the request itself is the confirmation.
            await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("ConfermaLetturaMessaggioAccesso", "api/UtenteApi", _host), new Dictionary<string, string>());
        }

        /// <summary>
        /// Probes the test page with a 20 second timeout and stores the result in
        /// ConnettoreWeb.SslForzato, which later requests rely on. Any exception yields false and
        /// leaves the flag unchanged. Without a host the constructor's is probed.
        /// </summary>
        public async Task<bool> GetSsl(string host = null)
        {
            try
            {
                var info = await ConnettoreWeb.IsPageAvaible(ConnettoreWeb.GetPath("Test", "interfacciamento", host ?? _host, "", true), 20);
                ConnettoreWeb.SslForzato = info;
                return info;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        public void SetUtente(UtenteEsportato utente)
        {

        }

        public void SetSegnalazioni(List<SegnalazioneEsportata> segnalazioni)
        {

        }

        #region TICKETS

        public async Task<List<TicketEsportato>> GetTicketCentrale(Guid idCentrale)
        {
            // restituisciAggiornamenti=false is always sent, so the list comes back without update
            // history.
            return await ConnettoreWeb.Deserializza<List<TicketEsportato>>("GetTicketCentrale", "api/SegnalazioneApi", _host, $"idCentrale={idCentrale}&restituisciAggiornamenti=false");
        }

        public async Task<List<TicketEsportato>> GetTicketCliente(Guid idCliente)
        {
            return await ConnettoreWeb.Deserializza<List<TicketEsportato>>("GetTicketCliente", "api/SegnalazioneApi", _host, $"idCliente={idCliente}&restituisciAggiornamenti=false");
        }

        public async Task<TicketEsportato> GetTicket(Guid idTicket)
        {
            return await ConnettoreWeb.Deserializza<TicketEsportato>("GetTicket", "api/SegnalazioneApi", _host, $"idTicket={idTicket}");
        }

        #endregion TICKETS
        #region INTERVENTI

        public async Task<List<InterventoEsportato>> GetInterventiCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<InterventoEsportato>>("GetInterventiCentrale", "api/SegnalazioneApi", _host, $"idCentrale={idCentrale}");
        }

        public async Task<List<InterventoEsportato>> GetInterventiCliente(bool visualizzaChiusi, bool soloAssegnatiAMe = false)
        {
            // includiPartecipanti is the inverse of soloAssegnatiAMe, and bools interpolate
            // capitalised. Example: the defaults with visualizzaChiusi true give
            // visualizzaChiusi=True&includiPartecipanti=True.
            return await ConnettoreWeb.Deserializza<List<InterventoEsportato>>("GetInterventiCliente", "api/SegnalazioneApi", _host, $"visualizzaChiusi={visualizzaChiusi}&includiPartecipanti={!soloAssegnatiAMe}");
        }

        public async Task<List<InterventoEsportato>> GetPianificaOperatore(Guid idOperatore)
        {
            return await ConnettoreWeb.Deserializza<List<InterventoEsportato>>("GetPianificaOperatore", "api/SegnalazioneApi", _host, $"idOperatore={idOperatore}");
        }



        public async Task<List<InterventoEsportato>> GetInterventiClienti(Guid? idCliente = null)
        {

            // Without a client id the query string is empty and no filter is sent.
            var parametri = idCliente.HasValue ? $"idCliente={idCliente}&soloSenzaCentrale=false" : "";
            return await ConnettoreWeb.Deserializza<List<InterventoEsportato>>("GetInterventiClienti", "api/SegnalazioneApi", _host, parametri);
        }

        public async Task<ApiResult<List<InterventoEsportato>>> GetInterventiVicini(double latitudine,
                                                                        double longitudine,
                                                                        double distanzaMassima = 5d)
        {
            // Invariant culture keeps a dot as the decimal separator whatever the device locale,
            // so 45.5 is never sent as 45,5.
            var parametri = $"latitudine={latitudine.ToString(CultureInfo.InvariantCulture)}&longitudine={longitudine.ToString(CultureInfo.InvariantCulture)}&distanzaMassima={distanzaMassima.ToString(CultureInfo.InvariantCulture)}";
            return await ConnettoreWeb.Deserializza<ApiResult<List<InterventoEsportato>>>("GetInterventiVicini", "api/SegnalazioneApi", _host, parametri);
        }

        public async Task<EsitoPassaggioPattuglia> CreaPassaggioPattuglia(double? latitudine,
                                                                        double? longitudine,
                                                                        Guid idCentrale)
        {
            // A null coordinate becomes an empty value. Example: both null give
            // latitudine=&longitudine=&idCentrale=<guid>.
            var parametri = $"latitudine={latitudine?.ToString(CultureInfo.InvariantCulture)}&longitudine={longitudine?.ToString(CultureInfo.InvariantCulture)}&idCentrale={idCentrale}";
            return await ConnettoreWeb.Deserializza<EsitoPassaggioPattuglia>("CreaPassaggioPattuglia", "api/UtenteApi", _host, parametri);
        }
        public async Task<InterventoEsportato> GetIntervento(Guid idIntervento)
        {
            return await ConnettoreWeb.Deserializza<InterventoEsportato>("GetIntervento", "api/SegnalazioneApi", _host, $"idIntervento={idIntervento}");
        }

        #endregion INTERVENTI

        public async Task<string> SetTicketLetto(Guid idTicket)
        {
            string result = await ConnettoreWeb.Richiesta("SetTicketLetto", "api/SegnalazioneApi", _host, $"idTicket={idTicket}");

            return result;
        }

        public async Task<string> SetAggiornamentoIntervento(Guid idIntervento, StatoIntervento stato, string commento = "")
        {
            // The device position is read first; if it is null, the latitude and longitude
            // parameters are sent empty.
            var posizioneAttuale = await Pss.UnitOfWork.ProviderDevice.GetPosizioneCorrente();

            // The free-text comment is URL-encoded and the status is sent as its integer value.
            string result = await ConnettoreWeb.Richiesta("SetAggiornamentoIntervento", "api/SegnalazioneApi", _host, $"idIntervento={idIntervento}&commento={WebUtility.UrlEncode(commento)}&stato={(int)stato}&latitudine={posizioneAttuale?.Latitudine.ToString(CultureInfo.InvariantCulture)}&longitudine={posizioneAttuale?.Longitudine.ToString(CultureInfo.InvariantCulture)}");

            return result;
        }


        public async Task<string> SendSegnalazioni(Guid? idCentrale, string messaggio, string titolo, Guid? idStorico, bool utenteFinale, string nomeUtenteDichiarato, Guid? idTicket, int tipoSelezionato, bool visibileCliente)
        {
            // The local clock supplies the report time, and the category number is sent as text.
            SegnalazioneEsportata segnalazione = new SegnalazioneEsportata
            {
                DataSegnalazione = DateTime.Now,
                IdCentrale = idCentrale,
                IdStorico = idStorico,
                Messaggio = messaggio,
                IdTicket = idTicket,
                NomeUtente = nomeUtenteDichiarato,
                Titolo = titolo,
                Tipo = tipoSelezionato.ToString(),
                VisibileCliente = visibileCliente,
            };

            // The same _username fills Username for an end user and UsernameOperatore for an
            // operator; the other field is left unset.
            if (utenteFinale == true)
                segnalazione.Username = _username;
            else
                segnalazione.UsernameOperatore = _username;

            // The whole report is serialized and URL-encoded into a single query parameter.
            string result = await ConnettoreWeb.Richiesta("SetSegnalazioni", "api/SegnalazioneApi", _host, "segnalazione=" + WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(segnalazione)));

            return result;
        }

        public async Task<string> NuovoTicket(Guid? idCentrale,
                                    string messaggio,
                                    string titolo,
                                    Guid? idStorico,
                                    bool utenteFinale,
                                    string nomeUtenteDichiarato,
                                    Guid? idTicket,
                                    int tipoSelezionato,
                                    bool visibileCliente,
                                    List<AllegatoTicketEsportato> allegati)
        {
            // Unlike SendSegnalazioni, this builds a command object that is posted as a JSON body,
            // with attachments included and the origin set to a fixed enum value.
            NuovoTicket comandoNuovoTicket = new NuovoTicket
            {
                CentraleId = idCentrale,
                StoricoId = idStorico,
                Titolo = titolo,
                Messaggio = messaggio,
                Nome = nomeUtenteDichiarato,
                CategoriaId = tipoSelezionato,
                VisibileCliente = visibileCliente,
                OrigineTicket = OrigineTicket.SmartSecurity,
                Allegati = allegati
            };

            var result = await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath("NuovoTicket", "api/SegnalazioneApi", _host), comandoNuovoTicket);

            return result;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions; the reply is
        /// only logged.
        /// </summary>
        public async void SetTokenDispositivo(InformazioniTelefonoEsportate token)
        {
            var a = await ConnettoreWeb.Richiesta("GetSetTokenTelefono", "api/UtenteApi", _host, "token=" + WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(token)));

            DebugHelper.WriteLine("Risposta invio TOKEN:" + a);
        }

        public async Task EseguiLogoutSmartphone(InformazioniTelefonoEsportate token)
        {
            // With no token there is nothing to deregister, so no request is made.
            if (token == null)
                return;

            var a = await ConnettoreWeb.Richiesta("GetEseguiLogout", "api/UtenteApi", _host, "loggato=false&token=" + WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(token)));

            DebugHelper.WriteLine("Risposta invio LOGOUT smartphone:" + (a ?? "Null-richiesta fallita"));

            // Cleared whatever the reply, so the next login probes SSL again.
            ConnettoreWeb.SslForzato = false;
        }

        public async Task<bool> InviaUnDiLaTua(DiLaTuaEsportata latua)
        {
            if (latua == null)
                return false;

            // The feedback object travels URL-encoded in the query string.
            var b = await ConnettoreWeb.Deserializza<string>("SetFeedbackUtente", "api/SegnalazioneApi", _host, "dilatua=" + WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(latua)), 45, false, false, false);



            DebugHelper.WriteLine("Risposta invio DILATUA:" + (b ?? "NOINTERNET"));

            try
            {
                // bool.Parse ignores case and surrounding spaces, so "True" and "true" both count;
                // a null or non-boolean reply throws and becomes false.
                return bool.Parse(b);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public async Task SetNotificheTokenDispositivo(InformazioniTelefonoEsportate token, bool abilita)
        {
            // abilita is lowercased, sending true or false, unlike the capitalised bools in the
            // other queries.
            var a = await ConnettoreWeb.Deserializza<string>("GetSetStatusInvioNotifiche", "api/UtenteApi", _host, "abilitate=" + abilita.ToString().ToLower() + "&token=" + WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(token)));

            DebugHelper.WriteLine("Risposta invio TOKEN SU NOTIFICHE:" + a);
        }

        /// <summary>
        /// Succeeds only when the reply is exactly "OK"; success and failure are both logged and
        /// sent to App Center Analytics, and any exception gives false.
        /// </summary>
        public async Task<bool> SetLocalizzazioneDispositivo(InfoLocalizzazione localizzazione)
        {
            try
            {
                string risposta = await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath("ArchiviaLocalizzazione", "api/UtenteApi", _host), localizzazione);
                DebugHelper.WriteLine($"INVIO LOCATION RIUSCITO: {risposta}");

                SendAnalytics($"INVIO LOCATION RIUSCITO,RISP: {risposta}");


                return risposta == "OK";

            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine("INVIO LOCATION FALLITO");

                SendAnalytics($"INVIO LOCATION FALLITO,EXC: {ex.Message}");

                return false;
            }

        }

        /// <summary>
        /// Same upload as SetLocalizzazioneDispositivo, but also returns the raw reply or the
        /// exception message alongside the flag; the unit of work is passed through to the
        /// connector.
        /// </summary>
        public async Task<(bool, string)> SetLocalizzazioneDispositivoConErrore(InfoLocalizzazione localizzazione, IUnitOfWork uow)
        {
            try
            {

                string risposta = await ConnettoreWeb.RichiestaPostJsonConErrore(ConnettoreWeb.GetPath("ArchiviaLocalizzazione", "api/UtenteApi", _host), localizzazione, 60, true, uow);
                DebugHelper.WriteLine($"INVIO LOCATION RIUSCITO: {risposta}");

                SendAnalytics($"INVIO LOCATION RIUSCITO,RISP: {risposta}");

                return (risposta == "OK", risposta);

            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine("INVIO LOCATION FALLITO");

                SendAnalytics($"INVIO LOCATION FALLITO,EXC: {ex.Message}");

                return (false, ex.Message);
            }

        }

        /// <summary>
        /// Each event is tagged with the current user, the host and a fixed Place value, so events
        /// can be filtered per user and per server.
        /// </summary>
        private void SendAnalytics(string messaggio)
        {
            Dictionary<string, string> dictionaryAnalytics = new Dictionary<string, string>();
            dictionaryAnalytics.Add("Username", _username);
            dictionaryAnalytics.Add("Dominio", _host);
            dictionaryAnalytics.Add("Place", "RepositoryEventi");

            Analytics.TrackEvent(messaggio, dictionaryAnalytics);
        }

        /// <summary>
        /// Sets only the user name and operator flag on a new TrasmissioneGenerica.
        /// </summary>
        private TrasmissioneGenerica GeneraTrasmissioneGenerica(string username, bool isOperatore)
        {
            var trasmissione = new TrasmissioneGenerica
            {
                Username = username,
                IsOperatore = isOperatore,
            };

            return trasmissione;
        }

        /// <summary>
        /// Always reports true without any request or stored state.
        /// </summary>
        public async Task<bool> IsDatiSalvati()
        {
            return true;
        }

        public async Task SetDatiSalvati(bool salvato)
        {
        }

        /// <summary>
        /// Stored credentials are not supported here, so both accessors throw
        /// NotSupportedException.
        /// </summary>
        public Task<DatiAccesso> GetCredenziali() => throw new NotSupportedException();

        public Task SetCredenziali(DatiAccesso dati) => throw new NotSupportedException();

        #region Permessi operatore

        public async Task<string> RichiediPermessoOperatore(RichiestaPermessoOperatore richiesta)
        {
            return await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath("RichiediPermessoOperatore", "api/UtenteApi", _host), richiesta);
        }

        public async Task<List<PermessoOperatoreEsportato>> GetPermessiRichiestiOperatore(
            Guid? idOperatore,
            bool tuttiGliOperatori = false,
            DateTime? daData = null)
        {
            // tuttiGliOperatori is always sent; the operator id and start date are appended only
            // when present.
            string requestUri = $"tuttiGliOperatori={tuttiGliOperatori}";
            if (idOperatore != null)
            {
                requestUri += $"&idOperatore={idOperatore.Value}";
            }

            if (daData != null)
            {
                // The date uses the invariant general pattern (month/day/year followed by the
                // time), and EscapeUriString turns its space into %20.
                requestUri = $"{requestUri}&daData=" + Uri.EscapeUriString(daData.Value.ToString("G", CultureInfo.InvariantCulture));
            }
            return await ConnettoreWeb.Deserializza<List<PermessoOperatoreEsportato>>("GetPermessiRichiestiOperatore", "api/UtenteApi", _host, requestUri);
        }

        public async Task<PermessoOperatoreEsportato> GetPermessoOperatore(Guid idPermesso)
        {
            return await ConnettoreWeb.Deserializza<PermessoOperatoreEsportato>("GetPermessoOperatore", "api/UtenteApi", _host, $"idPermesso={idPermesso}");
        }

        public async Task<bool> EliminaPermessoOperatore(Guid idPermesso)
        {
            string result = await ConnettoreWeb.Richiesta("EliminaPermessoOperatore", "api/UtenteApi", _host, $"idPermesso={idPermesso}");

            // Only the exact lowercase reply "true" counts as deleted; "True", null or any other
            // text gives false.
            return result == "true";
        }
        #endregion

    }
}
