/*
 * Talks to the web API for a signed-in user: login result, tickets, interventions, reports, device
 * token and notification settings, feedback and position reports. Most calls append their
 * parameters to the StrAuth credential prefix and let ConnettoreWeb.Deserializza fetch and decode
 * the reply. The position report works differently: it wraps encrypted data in a
 * TrasmissioneGenerica and posts it as a Base64 form field. GetSsl and EseguiLogoutSmartphone
 * share the static ConnettoreWeb.SslForzato flag, which the probe sets and logout clears. Many
 * other members return fixed values or do nothing, with no network traffic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using Interfacce;
using ModelProject;
using LibreriaComunicazioneComandi.ModelliComandi;
using Microsoft.AppCenter.Analytics;
using CrittografiaMobileStandardProject;
using JalleNix;

namespace MobileDAL.OldRepositories
{
    public class OldRepositoryUtenti : IRepositoryUtenti
    {
        readonly string _username;
        readonly string _password;
        readonly string _host;

        public OldRepositoryUtenti(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;
        }

        /// <summary>
        /// Builds the user/psw prefix that goes in front of every authenticated query string. The
        /// username is URL-encoded, and the password goes in as stored.
        /// </summary>
        string StrAuth() => $"user={WebUtility.UrlEncode(_username)}&psw={_password}";

        public async Task<EsitoLogin> GetEsitoLogin()
        {
            // versProt is fixed, so the query always ends with &versProt=2.
            return await ConnettoreWeb.Deserializza<EsitoLogin>("GetEsitoLogin", "api/UtenteApi", _host, StrAuth() + "&versProt=" + 2.ToString());
        }

        public async Task<bool> GetSsl()
        {
            // If the probe throws, the method returns false and SslForzato keeps whatever value it
            // had before.
            try
            {
                // Probes the Test page of interfacciamento, passing true as GetPath's last
                // argument; the position post passes false.
                var ssl = await ConnettoreWeb.IsPageAvaible(ConnettoreWeb.GetPath("Test", "interfacciamento", _host, "", true), 20);
                // The probe result becomes the static ConnettoreWeb.SslForzato flag. This is
                // process-wide state, shared beyond this repository, and EseguiLogoutSmartphone
                // clears it again.
                if (ssl)
                {
                    ConnettoreWeb.SslForzato = true;
                }
                else
                    ConnettoreWeb.SslForzato = false;
                return ssl;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// No-op: the user object is neither sent nor stored. SetSegnalazioni below does the same
        /// with its list.
        /// </summary>
        public void SetUtente(UtenteEsportato utente)
        {
        }

        public void SetSegnalazioni(List<SegnalazioneEsportata> segnalazioni)
        {
        }

        public async Task<List<TicketEsportato>> GetTicketCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<TicketEsportato>>("GetTicketCentrale", "api/SegnalazioneApi", _host, StrAuth() + "&idCentrale=" + idCentrale.ToString());

        }

        public async Task<List<TicketEsportato>> GetTicketCliente(Guid idCliente)
        {
            return await ConnettoreWeb.Deserializza<List<TicketEsportato>>("GetTicketCliente", "api/SegnalazioneApi", _host, StrAuth() + "&idCliente=" + idCliente.ToString());

        }

        public async Task<TicketEsportato> GetTicket(Guid idTicket)
        {
            // Returns null for any id without a request.
            return null;
        }

        public async Task<List<InterventoEsportato>> GetInterventiCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<InterventoEsportato>>("GetInterventiCentrale", "api/SegnalazioneApi", _host, StrAuth() + "&idCentrale=" + idCentrale.ToString());
        }


        public async Task<List<InterventoEsportato>> GetInterventiCliente(bool visualizzaChiusi, bool soloAssegnatiAMe = false)
        {
            // Both visualizzaChiusi and soloAssegnatiAMe are ignored. Only the credentials are
            // sent, so the reply can depend only on the login.
            return await ConnettoreWeb.Deserializza<List<InterventoEsportato>>("GetInterventiCliente", "api/SegnalazioneApi", _host, StrAuth());
        }

        /// <summary>
        /// Returns a completed null task. GetInterventiClienti and GetInterventiVicini below also
        /// ignore their arguments and return an empty list, which the nearby variant wraps in
        /// ApiResult.
        /// </summary>
        public Task<List<InterventoEsportato>> GetPianificaOperatore(Guid idOperatore)
        {
            return Task.FromResult<List<InterventoEsportato>>(null);
        }

        public async Task<List<InterventoEsportato>> GetInterventiClienti(Guid? idCliente = null)
        {
            return new List<InterventoEsportato>();
        }
        public async Task<ApiResult<List<InterventoEsportato>>> GetInterventiVicini(double latitudine, double longitudine, double distanzaMassima = 5)
        {
            return ApiResult<List<InterventoEsportato>>.NewResult(new List<InterventoEsportato>());
        }

        public async Task<InterventoEsportato> GetIntervento(Guid idIntervento)
        {
            return await ConnettoreWeb.Deserializza<InterventoEsportato>("GetIntervento", "api/SegnalazioneApi", _host, StrAuth() + "&idIntervento=" + idIntervento.ToString());
        }


        public async Task<string> SetTicketLetto(Guid idTicket)
        {
            return await ConnettoreWeb.Deserializza<string>("SetTicketLetto", "api/SegnalazioneApi", _host, StrAuth() + "&idTicket=" + idTicket.ToString());
        }

        public async Task<string> SetAggiornamentoIntervento(Guid idIntervento, TicketEnumerazioni.StatoIntervento stato, string commento = "")
        {
            // stato is sent as its integer value and the comment is URL-encoded. With the empty
            // default, the query carries &commento= with nothing after it.
            return await ConnettoreWeb.Deserializza<string>("SetAggiornamentoIntervento", "api/SegnalazioneApi", _host, $"{StrAuth()}&idIntervento={idIntervento.ToString()}&commento={WebUtility.UrlEncode(commento)}&stato={((int)stato).ToString()}");

        }

        public async Task<string> SendSegnalazioni(Guid? idCentrale, string messaggio, string titolo, Guid? idStorico, bool utenteFinale, string nomeUtenteDichiarato, Guid? idTicket, int tipoSelezionato, bool visibileCliente)
        {
            // The report is stamped with the device's local time from DateTime.Now. The selected
            // type number is stored as text, so 3 becomes "3".
            SegnalazioneEsportata segnalaz = new SegnalazioneEsportata()
            {
                DataSegnalazione = DateTime.Now,
                IdCentrale = idCentrale,
                IdStorico = idStorico,
                Messaggio = messaggio,
                IdTicket = idTicket,
                NomeUtente = nomeUtenteDichiarato,
                Titolo = titolo,
                Tipo = tipoSelezionato.ToString(),
                VisibileCliente = visibileCliente
            };
            // utenteFinale decides which field carries the logged-in name: Username for an end
            // user, UsernameOperatore otherwise. The other field stays unset.
            if (utenteFinale)
                segnalaz.Username = _username;
            else
                segnalaz.UsernameOperatore = _username;
            // The whole report is serialized by ConnettoreWeb and URL-encoded into a single
            // segnalazione query parameter, not placed in a request body.
            return await ConnettoreWeb.Deserializza<string>("SetSegnalazioni", "api/SegnalazioneApi", _host, $"{StrAuth()}&segnalazione={WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(segnalaz))}");
        }

        public async Task<string> NuovoTicket(Guid? idCentrale, string messaggio, string titolo, Guid? idStorico, bool utenteFinale, string nomeUtenteDichiarato, Guid? idTicket, int tipoSelezionato, bool visibileCliente, List<AllegatoTicketEsportato> allegati)
        {
            // Delegates to SendSegnalazioni with the same values; the allegati list is not passed
            // on.
            return await SendSegnalazioni(idCentrale, messaggio, titolo, idStorico, utenteFinale, nomeUtenteDichiarato, idTicket, tipoSelezionato,visibileCliente); 
        }

        public async void SetTokenDispositivo(InformazioniTelefonoEsportate token)
        {
            // Declared async void, so callers cannot await completion or observe failures. The
            // server reply is only written to debug output.
            DebugHelper.WriteLine("Risposta invio TOKEN:" + await ConnettoreWeb.Deserializza<string>("GetSetTokenTelefono", "api/UtenteApi", _host, $"{StrAuth()}&token={WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(token))}"));
        }

        public async Task EseguiLogoutSmartphone(InformazioniTelefonoEsportate token)
        {
            // A null token returns at once, without contacting the server and without clearing
            // SslForzato.
            if (token == null)
                return;
            var result = await ConnettoreWeb.Deserializza<string>("GetEseguiLogout", "api/UtenteApi", _host, $"{StrAuth()}&loggato=false&token={WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(token))}");
            // A null result is logged with fallback text instead of an empty string.
            DebugHelper.WriteLine("Risposta invio LOGOUT smartphone:" + (result ?? "Null-richiesta fallita"));
            // Clearing the flag after logout means the next GetSsl probe decides afresh whether
            // SSL is forced.
            ConnettoreWeb.SslForzato = false;
        }

        public async Task<bool> InviaUnDiLaTua(DiLaTuaEsportata latua)
        {
            if (latua == null)
                return false;
            // Unlike the other calls, no StrAuth credentials are added; only the serialized
            // feedback goes into the query string.
            var result = await ConnettoreWeb.Deserializza<string>("SetFeedbackUtente", "api/SegnalazioneApi", _host, $"dilatua={WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(latua))}");
            DebugHelper.WriteLine("Risposta invio DILATUA:" + (result ?? "NOINTERNET"));
            try
            {
                // bool.Parse accepts "true" in any letter case, and likewise "false". A null reply
                // or any other text throws, and the catch below maps that to false.
                return bool.Parse(result);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task SetNotificheTokenDispositivo(InformazioniTelefonoEsportate token, bool abilita)
        {
            // abilita is lowered, so the parameter reads abilitate=true or abilitate=false rather
            // than True or False.
            DebugHelper.WriteLine("Risposta invio TOKEN SU NOTIFICHE:" + await ConnettoreWeb.Deserializza<string>("GetSetStatusInvioNotifiche", "api/UtenteApi", _host, $"{StrAuth()}&abilitate={abilita.ToString().ToLower()}&token={WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata(token))}"));

        }

        public async Task<(bool, string)> SetLocalizzazioneDispositivoConErrore(InfoLocalizzazione localizzazione, IUnitOfWork uow = null)
        {
            // Always returns (false, "Non implementato") without sending anything.
            return (false, "Non implementato");
        }
        /// <summary>
        /// Invia alla centrale la location dell'utente  
        /// il ritorno serve a conoscere l ' autenticazione 
        /// </summary>
        /// <param name="localizzazione">oggetto con le informazioni </param>
        /// <returns></returns>
        public async Task<bool> SetLocalizzazioneDispositivo(InfoLocalizzazione localizzazione)
        {
            try
            {
                string completeMessage = "";
                // The envelope carries the stored username and is marked with IsOperatore set to
                // true.
                TrasmissioneGenerica trasmissione = GeneraTrasmissioneGenerica(_username, true);
                string jslocalizz = localizzazione.ToSerializzato();
                CrittografiaMobileStandard crypto = new CrittografiaMobileStandard();
                trasmissione.LivelloCrypto = 1;
                // Only the serialized location is encrypted, by EseguiCrittografiaAes with the
                // account password as its second argument. Username and command type stay outside
                // the encrypted part.
                trasmissione.SubTrasmissione = crypto.EseguiCrittografiaAes(jslocalizz, _password);
                trasmissione.TipoComando = TrasmissioneGenerica.LOCALIZZAZIONE;
                completeMessage = trasmissione.ToSerializzato();
                // The serialized envelope is UTF-8 encoded and then Base64 encoded so it can
                // travel as the single form field messaggio.
                string messaggio = ((Convert.ToBase64String(Encoding.UTF8.GetBytes(completeMessage))));
                Dictionary<string, string> formValue = new Dictionary<string, string>
            {
                { "messaggio", messaggio},
                
            };
                // Posts to InoltraComando on Centrali with false as GetPath's last argument,
                // unlike the Test probe in GetSsl.
                string risposta = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host, "", false), formValue, 60);
                DebugHelper.WriteLine("INVIO LOCATION RIUSCITO");
                SendAnalytics("INVIO LOCATION RIUSCITO,RISP: " + risposta);
                // Only the exact reply OK counts as success. Any other text, including a different
                // letter case or extra whitespace, gives false.
                return risposta == "OK";
            }
            catch (Exception exc)
            {
                // Any exception from serialization, encryption or the post is logged and tracked,
                // then reported as false instead of propagating.
                DebugHelper.WriteLine("INVIO LOCATION FALLITO");
                SendAnalytics("INVIO LOCATION FALLITO,EXC: " + exc.Message);
                return false;
            }

        }

        void SendAnalytics(string messaggio)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Username", _username);
            dict.Add("Dominio", _host);
            dict.Add("Place", "RepositoryEventi");
            // The message text becomes the App Center event name, so each distinct server reply or
            // exception message appears as its own event. User, host and Place go along as
            // properties.
            Analytics.TrackEvent(messaggio, dict);
        }

        //Preparo il necessario a inviare il comando  
        TrasmissioneGenerica GeneraTrasmissioneGenerica(string username, bool isOperatore)
        {

            return new TrasmissioneGenerica()
            {
                Username = username,
                IsOperatore = isOperatore
            };
        }

        public async Task<bool> IsDatiSalvati()
        {
            // Always reports saved data as present. GetCredenziali and SetCredenziali below throw
            // NotSupportedException, and SetDatiSalvati ignores its flag.
            return true;
        }

        public Task<DatiAccesso> GetCredenziali()
        {
            throw new NotSupportedException();
        }

        public Task SetCredenziali(DatiAccesso dati) => throw new NotSupportedException();
        public async Task SetDatiSalvati(bool salvato)
        {
        }

        public async Task<(string accessToken, string refreshToken)> LoginFromRefreshToken()
        {
            // There is no refresh-token flow here: both tokens come back null.
            return (null, null);
        }

        public async Task<EsitoLoginApp> Login(string username, string password, string host)
        {
            // Ignores the given credentials and host and always reports
            // LoginWithCredentialsResult.IpNoAuth.
            return new EsitoLoginApp(LoginWithCredentialsResult.IpNoAuth);
        }

        public async Task ConfermaLetturaMessaggioAccesso()
        {
        }

        public async Task<string> RichiediPermessoOperatore(ModelProject.Bidirezionalita.RichiestaPermessoOperatore richiesta)
        {
            // Returns the fixed reply "NO_IMPL". The permission members below likewise return an
            // empty list, null or false without a request.
            return "NO_IMPL";
        }

        public async Task<List<PermessoOperatoreEsportato>> GetPermessiRichiestiOperatore(Guid? idOperatore, bool tuttiGliOperatori = false, DateTime? daData = null)
        {
            return new List<PermessoOperatoreEsportato>();
        }

        public Task<PermessoOperatoreEsportato> GetPermessoOperatore(Guid idPermesso)
        {
            return Task.FromResult<PermessoOperatoreEsportato>(null);
        }

        public async Task<bool> EliminaPermessoOperatore(Guid idPermesso)
        {
            return false;
        }

        public async Task<EsitoPassaggioPattuglia> CreaPassaggioPattuglia(double? latitudine, double? longitudine, Guid idCentrale)
        {
            // Reports the patrol passage as not saved, with the error text "Non supportato",
            // whatever the coordinates.
            return new EsitoPassaggioPattuglia()
            {
                Salvato = false,
                Errore = "Non supportato"
            };
        }
    }
}
