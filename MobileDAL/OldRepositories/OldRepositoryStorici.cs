/*
 * Reads the event history for a given idCentrale from the web API. Each query calls one StoricoApi
 * action, and ConnettoreWeb.Deserializza turns the reply into a list or an object. The constructor
 * stores the username, password and host. Every request rebuilds the credential prefix from these
 * values and then appends its own parameters. Writes and filter settings never reach the server:
 * storing events does nothing, setting the filter throws, and reading it returns defaults.
 */
using Interfacce;
using System;
using System.Collections.Generic;
using System.Net;
using System.Globalization;
using ModelProject;
using System.Threading.Tasks;

namespace MobileDAL.OldRepositories
{
    public class OldRepositoryStorici : IRepositoryStorici
    {

        readonly string _username;
        readonly string _password;
        readonly string _host;

        public OldRepositoryStorici(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;
        }

        /// <summary>
        /// Builds the user/psw prefix that every request here puts at the front of its query
        /// string. The username is URL-encoded, the password is inserted as stored, and callers
        /// append further parameters with &amp;.
        /// </summary>
        string StrAuth() => $"user={WebUtility.UrlEncode(_username)}&psw={_password}";


        public async Task<List<StoricoEventoEsportato>> GetEventiCentrale(Guid idCentrale, DateTime partenza)
        {
            // The start date uses the invariant "G" pattern (month/day/year, then 24-hour time),
            // so the text does not depend on the device culture. EscapeUriString then turns the
            // space between date and time into %20.
            return await ConnettoreWeb.Deserializza<List<StoricoEventoEsportato>>(
                "GetStoricoEventiData", "api/StoricoApi", _host, $"{StrAuth()}&idCentrale={idCentrale.ToString()}&data={Uri.EscapeUriString(partenza.ToString("G", CultureInfo.InvariantCulture))}", 240);
        }

        public async Task<List<StoricoEventoEsportato>> GetEventiCentralePeriodo(Guid idCentrale, DateTime importante, DateTime vecchi)
        {
            return await ConnettoreWeb.Deserializza<List<StoricoEventoEsportato>>(
                "GetStoricoEventiPeriodoData", "api/StoricoApi", _host, $"{StrAuth()}&idCentrale={idCentrale.ToString()}&data={Uri.EscapeUriString(importante.ToString("G", CultureInfo.InvariantCulture))}&vecchio={Uri.EscapeUriString(vecchi.ToString("G", CultureInfo.InvariantCulture))}", 240);
        }

        public async Task<InformazioniStoricoEventoEsportato> GetInformazioniAggiuntiveStoricoEventi(Guid idCentrale, Guid idEvento)
        {
            return await ConnettoreWeb.Deserializza<InformazioniStoricoEventoEsportato>(
                "GetInformazioniAggiuntiveStoricoEventi", "api/StoricoApi", _host, $"{StrAuth()}&idCentrale={ idCentrale.ToString()}&idEvento={ idEvento.ToString() }", 240);
        }

        public void SetEventiCentrale(Guid idCentrale, List<StoricoEventoEsportato> eventi)
        {
        }

        public void SetFiltraggio(ImpostazioniUtente infoFiltraggio) => throw new NotSupportedException();

        public async Task<ImpostazioniUtente> GetFiltraggio() => new ImpostazioniUtente();

        /// <summary>
        /// Calls the same action as GetEventiCentrale and differs only by the extra nuovi=false
        /// parameter placed before the date.
        /// </summary>
        public async Task<List<StoricoEventoEsportato>> GetEventiVecchiCentrale(Guid idCentrale, DateTime primoStorico)
        {
            return await ConnettoreWeb.Deserializza<List<StoricoEventoEsportato>>(
             "GetStoricoEventiData", "api/StoricoApi", _host, $"{StrAuth()}&idCentrale={idCentrale.ToString()}&nuovi=false&data={Uri.EscapeUriString(primoStorico.ToString("G", CultureInfo.InvariantCulture))}", 240);
        }

        /// <summary>
        /// Returns a completed task holding null for any id, without making a request.
        /// </summary>
        public Task<StoricoEventoEsportato> GetEvento(Guid idEvento, Guid? idCentrale = null)
        {
            return Task.FromResult<StoricoEventoEsportato>(null);
        }
    }
}
