/*
 * Sends commands, panel creation and communication changes, notes, command-code changes and
 * colleague queries to the api/Impianto controller on the host given at construction. Each public
 * method builds its request as a form dictionary, a CreazioneCentrale model sent as JSON, or one
 * encrypted field, then passes it with a path from ConnettoreWeb.GetPath to a ConnettoreWeb call.
 * Most methods then map the reply text: null or the literal "COMM_ERROR" becomes null, and other
 * text is returned as it is or parsed as JSON. The three fields are set once in the constructor
 * and are read-only, so one instance can serve any number of calls.
 */
using Interfacce;
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using ModelProject.Bidirezionalita;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using CrittografiaMobileStandardProject;
using System.Xml.Serialization;
using System.Threading.Tasks;

namespace MobileDAL
{
    /// <summary>
    /// Sends commands and panel changes to the api/Impianto controller. The password given here is
    /// also the AES key for the data this class encrypts before sending.
    /// </summary>
    public class RepositoryComandi : IRepositoryComandi
    {
        private readonly string _username;
        /// <summary>
        /// Read only by EseguiComandoCentrale and CambioCodiceComandi, which use it as the AES key
        /// before Base64 encoding.
        /// </summary>
        private readonly string _password;
        private readonly string _host;

        public RepositoryComandi(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;
        }

        /// <summary>
        /// The complete path, with idCentrale in the query, is built first and handed to
        /// Deserializza as its only argument; isOperatore is not part of the request.
        /// </summary>
        public async Task<List<Comando>> GetComandiCentrale(bool isOperatore, Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<Comando>>(
           ConnettoreWeb.GetPath(
            "Comandi/App", "api/Impianto", _host,
             string.Format("idCentrale={0}", idCentrale)));
        }

        /// <summary>
        /// Form names differ from parameter names: tipoComando goes as chiave1, parametro as
        /// chiave2 and parametroScelto as parametro. A missing tipoRichiestaCodice or
        /// tipoElaborazione is sent as a null entry, and tiPassoParametriGiusti is always the text
        /// "True".
        /// </summary>
        public async Task<string> EseguiComandoCentrale(bool isOperatore, Guid idCentrale, string codice, string parametro, int tipoComando, string parametroScelto, string usernameComando, int? tipoRichiestaCodice, int? tipoElaborazione, string identificativoTelefono)
        {
            // A blank or whitespace code is sent as null. Any other code is AES-encrypted with the
            // password and sent as Base64, never as plain text.
            string codiceCrittografato = null;
            if(!string.IsNullOrWhiteSpace(codice))
            {
                codiceCrittografato = Convert.ToBase64String(new CrittografiaMobileStandard().EseguiCrittografiaAes(codice, _password));
            }

            var richiesta = new Dictionary<string, string>()
            {
                {"codice", codiceCrittografato},
                {"usernameComando", usernameComando},
                {"idCentrale", idCentrale.ToString()},
                {"chiave1", tipoComando.ToString()},
                {"chiave2", parametro},
                {"parametro", parametroScelto},
                {"tipoRichiestaCodice", tipoRichiestaCodice == null ? null : tipoRichiestaCodice.ToString() },
                {"tipoElaborazione", tipoElaborazione == null ? null : tipoElaborazione.ToString()},
                {"tiPassoParametriGiusti", true.ToString() },
                {"identificativoTelefono", identificativoTelefono}
            };

            // The reply text is returned unchanged; unlike the other posts here, null and
            // "COMM_ERROR" are not mapped.
            return await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                "EseguiComando", "api/Impianto", _host), richiesta);
        }

        public async Task<bool?> ChiudiAllarmeTecnico(Guid idCentrale, Guid idStoricoEvento, string commento, byte riserva)
        {
            // riserva goes as its decimal text, so a value of 5 is sent as "5".
            var richiesta = new Dictionary<string, string>()
            {
                {"idCentrale", idCentrale.ToString()},
                { "idEvento", idStoricoEvento.ToString()},
                { "commento", commento},
                {"riserva", riserva.ToString()}
            };

            string risposta = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                "ChiudiAllarme", "api/Impianto", _host), richiesta);

            // Three results: null means no reply or COMM_ERROR, true means exactly "OK", and any
            // other text gives false.
            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            // The match is exact and case-sensitive, so a reply of "ok" or "OK " gives false.
            return risposta == "OK";
        }

        /// <summary>
        /// modello and tipoPeriferica are dereferenced without a check, so passing null for either
        /// throws before any request is sent.
        /// </summary>
        public async Task<string> EseguiCreazioneCentrale(string nomeCentrale, string indirizzo,
            bool idPersonalizzato, bool mettiInTest, bool codiceInstallatoreSpecifico,
            string idCentrale, int minutiTest, string codiceInstallatore, bool impostaNote, string note,
            ModelloCentraleEsportato modello, Guid? cliente, TipoPerifericaComunicazioneEsportata tipoPeriferica, string username, string password, string codice, int porta, string imei,
            string seriale, bool interrogazioneMassiva, string ipStatico, bool ignoraEventi, string apn,
            string centroMessaggi, string telefonoCentrale, string nomeCliente)
        {
            
            // A periphery Id of -1 means none and is sent as null; for example Id 3 is sent as 3,
            // while Id -1 becomes null. IdCentrale is passed through as a string here.
            var comando = new CreazioneCentrale()
            {
                TipoRichiesta = (int)TipoRichiesta.CreazioneCentrale,
                NomeCentrale = nomeCentrale,
                Indirizzo = indirizzo,
                IdPersonalizzato = idPersonalizzato,
                MettiInTest = mettiInTest,
                CodiceInstallatoreSpecifico = codiceInstallatoreSpecifico,
                IdCentrale = idCentrale,
                MinutiTest = minutiTest,
                ImpostaNote = impostaNote,
                Note = note,
                CodiceInstallatore = codiceInstallatore,
                IdModello = modello.Id,
                TipoPerifericaComunicazione = tipoPeriferica.Id == -1 ? (int?) null : tipoPeriferica.Id,
                Username = username,
                Password = password,
                Codice = codice,
                Porta = porta,
                Imei = imei,
                Seriale = seriale,
                InterrogazioneMassiva = interrogazioneMassiva,
                IpStatico = ipStatico,
                IgnoraEventi = ignoraEventi,
                Apn = apn,
                CentroMessaggi = centroMessaggi,
                TelefonoCentrale = telefonoCentrale,
                NomeCliente = nomeCliente,
                IdCliente = cliente,
            };

            // This request goes out as JSON, while most other calls here post form fields.
            string risposta =
                await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath(
                    "EseguiCreazioneCentrale",
                    "api/Impianto",
                    _host),
                    comando);

            // Null or COMM_ERROR becomes null; any other text, including a server error message,
            // goes back to the caller unchanged.
            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            return risposta;
        }

        /// <summary>
        /// Creation-only fields such as NomeCentrale, MinutiTest, Note and IdCliente are not set
        /// and keep their default values.
        /// </summary>
        public async Task<string> ModificaPerifericaComunicazione(Guid idCentrale, TipoPerifericaComunicazioneEsportata tipoPeriferica,
            ModelloCentraleEsportato modello, string username, string password, string codice, int porta, string imei,
            string seriale, bool interrogazioneMassiva, string ipStatico, bool ignoraEventi, string apn,
            string centroMessaggi, string telefonoCentrale)
        {
            // The same CreazioneCentrale model is used as for creation; only TipoRichiesta tells
            // the server this is a change.
            var comando = new CreazioneCentrale()
            {
                TipoRichiesta = (int)TipoRichiesta.ModificaPeriferica,
                IdModello = modello.Id,
                IdCentrale = idCentrale.ToString(),
                TipoPerifericaComunicazione = tipoPeriferica.Id == -1 ? (int?)null : tipoPeriferica.Id,
                Username = username,
                Password = password,
                Codice = codice,
                Porta = porta,
                Imei = imei,
                Seriale = seriale,
                InterrogazioneMassiva = interrogazioneMassiva,
                IpStatico = ipStatico,
                IgnoraEventi = ignoraEventi,
                Apn = apn,
                CentroMessaggi = centroMessaggi,
                TelefonoCentrale = telefonoCentrale,
            };

            // The call follows the same JSON path as EseguiCreazioneCentrale, differing only in
            // the action name.
            string risposta =
                await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath(
                    "ModificaPerifericaComunicazione",
                    "api/Impianto",
                    _host),
                    comando);

            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            return risposta;
        }

        /// <summary>
        /// Returns null on no reply or COMM_ERROR and otherwise the parsed test result.
        /// </summary>
        public async Task<EsitoTestComunicazioneCentrale> TestPerifericaComunicazione(Guid idCentrale)
        {
            // The panel id goes in the query string, and the POST body is an empty form.
            string risposta =
                await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                    "TestPerifericaComunicazione",
                    "api/Impianto",
                    _host, string.Format("idCentrale={0}", idCentrale)),
                    new Dictionary<string, string>());


            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            // The reply has to be JSON for EsitoTestComunicazioneCentrale. A reply that cannot be
            // parsed throws here, because this method does not catch it.
            var esito = JsonConvert.DeserializeObject<EsitoTestComunicazioneCentrale>(risposta);
            return esito;
        }

        /// <summary>
        /// Reads an XML string into T with XmlSerializer; text that does not match T's XML shape
        /// makes Deserialize throw InvalidOperationException.
        /// </summary>
        private T Deserializza<T>(string subTrasmissione)
        {
            var serializer = new XmlSerializer(typeof(T));
            var sr = new StringReader(subTrasmissione);
            return (T)serializer.Deserialize(sr);
        }

        /// <summary>
        /// Builds a TrasmissioneGenerica carrying only the username and the operator flag.
        /// </summary>
        private TrasmissioneGenerica GeneraTrasmissioneGenerica(string username, bool isOperatore)
        {
            return new TrasmissioneGenerica()
            {
                Username = username,
                IsOperatore = isOperatore
            };
        }

        /// <summary>
        /// The note is sent as plain form text next to the panel id.
        /// </summary>
        public async Task<string> AggiungiNota(Guid idCentrale, string nota)
        {
            var comando = new Dictionary<string, string>()
            {
                {"idCentrale", idCentrale.ToString()},
                {"nota", nota}
            };

            string risposta =
                await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                    "AggiungiNotaCentrale",
                    "api/Impianto",
                    _host),
                    comando);

            // Null and COMM_ERROR give null; any other reply text is returned unchanged.
            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            return risposta;
        }

        /// <summary>
        /// The panel id travels in the query string, and the POST body is an empty form.
        /// </summary>
        public async Task<List<UtenteComandiEsportato>> GetCodiciComandiCentrale(Guid idCentrale)
        {
            var comando = new Dictionary<string, string>();

            string risposta =
                await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                    "GetCodiciComandiCentrale",
                    "api/Impianto",
                    _host,
                    string.Format("idCentrale={0}", idCentrale.ToString())),
                    comando);


            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            // Unlike GetColleghi, a reply that is not a valid JSON list is not caught here, so the
            // exception reaches the caller.
            return JsonConvert.DeserializeObject<List<UtenteComandiEsportato>>(risposta);
        }

        /// <summary>
        /// idCodice fills IdUtenteComandi and marks which command code is being changed.
        /// </summary>
        public async Task<string> CambioCodiceComandi(Guid idCentrale, string codiceVecchio, string codiceNuovo, Guid idCodice)
        {
            var comando = new CambioCodiceUtente()
            {
                IdCentrale = idCentrale,
                CodiceNuovo = codiceNuovo,
                CodiceVecchio = codiceVecchio,
                IdUtenteComandi = idCodice
            };
            // The whole request is serialised and then encrypted with the password. The server
            // gets a single "messaggio" field, so old and new codes never travel as separate
            // fields.
            string data = LibreriaComunicazioneComandi.ModelliComandi.Serializzazione.ToSerializzato(comando);

            // The serialised text is encrypted with the password and the resulting bytes are sent
            // as Base64.
            var messaggio = Convert.ToBase64String(new CrittografiaMobileStandard().EseguiCrittografiaAes(data, _password));
            var dati = new Dictionary<string, string>();
            // This single field is the whole form body.
            dati.Add("messaggio", messaggio);

            string risposta =
                await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                    "CambiaCodiceComandi",
                    "api/Impianto",
                    _host),
                    dati);

            // Null and COMM_ERROR give null; any other reply, including an error message from the
            // server, is returned as it is.
            if (risposta == null || risposta == "COMM_ERROR")
                return null;

            return risposta;
        }

        /// <summary>
        /// username is not added to the form; only the coordinates that are present are sent.
        /// </summary>
        public async Task<IEnumerable<CollegaEsportato>> GetColleghi(string username, double? latitudine, double? longitudine)
        {
            var comando = new Dictionary<string, string>();
            // Invariant culture keeps the dot as the decimal separator on any device. For example,
            // 45.5 goes out as "45.5" and never as "45,5". A missing coordinate is left out of the
            // form, not sent as empty.
            if (latitudine != null)
                comando.Add("latitudine",
                    latitudine.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // The longitude is formatted in the same way as the latitude, so a value such as -7.25
            // is sent as "-7.25".
            if (longitudine != null)
                comando.Add("longitudine", longitudine.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));


            string risposta =
                await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath(
                    "GetColleghi",
                    "api/Impianto",
                    _host),
                    comando);


            // Only a missing reply is checked here. A "COMM_ERROR" reply is not valid JSON, so it
            // fails to parse below and also ends as null.
            if (risposta == null)
                return null;

            // A reply that is not a valid list gives null, the same result as no reply at all.
            try
            {
                // The result is a List<CollegaEsportato> returned as IEnumerable, so callers can
                // still enumerate it more than once.
                return JsonConvert.DeserializeObject<List<CollegaEsportato>>(risposta);
            }
            catch
            {
                return null;
            }
        }
    }
}
