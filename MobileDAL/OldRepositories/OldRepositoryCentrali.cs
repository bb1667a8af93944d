/*
 * Reads control-unit data from a web API on a configured host. Every request goes to the
 * "api/CentraleApi" controller through ConnettoreWeb.Deserializza, and its query string starts
 * with the user/password pair built by StrAuth. Some calls add an id parameter. GetCentraliUtente
 * stores the fetched list in _centrali, and GetCentrale searches that list, loading it first if it
 * is still empty. GetSensoriCentrale reuses the group call to build one ordered sensor list. The
 * setters and the local-load members of the interface perform no work here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Interfacce;
using ModelProject;

namespace MobileDAL.OldRepositories
{
    public class OldRepositoryCentrali : IRepositoryCentrali
    {
        
        /// <summary>
        /// Set once in the constructor and read on every request to build the host address and the
        /// credential query.
        /// </summary>
        private readonly string _username;
        private readonly string _password;
        readonly string _host;
        /// <summary>
        /// Cache of the last list returned by GetCentraliUtente. It stays null until the first
        /// call, and each later call replaces it entirely.
        /// </summary>
        List<CentraleEsportata> _centrali;

        public OldRepositoryCentrali(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;
        }

        /// <summary>
        /// Only the username passes through WebUtility.UrlEncode, so a user "a b" is sent as
        /// "user=a+b". The password is inserted exactly as stored.
        /// </summary>
        private string StrAuth()
        {
            return $"user={WebUtility.UrlEncode(_username)}&psw={_password}";
        }

        /// <summary>
        /// Returns true without contacting the server.
        /// </summary>
        public async Task<bool> CheckHasCentrali()
        {
            
            return true;
        }

        /// <summary>
        /// Returns a new empty list on every call and leaves the cache untouched.
        /// </summary>
        public List<CentraleEsportata> CaricaCentraliUtente()
        {
            return new List<CentraleEsportata>();
        }

        /// <summary>
        /// idCliente is not used. The same request is sent whatever value is passed. The result
        /// overwrites _centrali, which is what GetCentrale later searches.
        /// </summary>
        public async Task<List<CentraleListItem>> GetCentraliUtente(Guid? idCliente = null)
        {
            _centrali =
                await ConnettoreWeb.Deserializza<List<CentraleEsportata>>("GetCentrali", "api/CentraleApi", _host,
                    StrAuth(), 45, false, false, false);
            
            // Stringa joins the numeric id and the client name. For example, IdNumerico 42 with
            // NomeCliente "Rossi" gives "42 • Rossi", and with NomeCliente null it gives "42 •
            // Anagrafica non presente".
            return _centrali.Select(c => new CentraleListItem()
            {
                IdCentrale = c.IdCentrale,
                Nome = c.Nome,
                IdNumerico = c.IdNumerico,
                TipoCentrale = c.TipoCentrale,
                IsCongelata = c.IsCongelata,
                IsContrattoAttivo = c.IsContrattoAttivo,
                IsAlive = c.IsAlive,
                TestMode = c.TestMode,
                NomeCliente = c.NomeCliente,
                NomeCentrale = c.NomeCentrale,
                IndirizzoCompleto = c.IndirizzoCompleto,
                UltimaTrasmissioneNew = c.UltimaTrasmissioneNew,
                NomeContratto = c.NomeContratto,
                Stringa = c.IdNumerico + " • " + (c.NomeCliente ?? "Anagrafica non presente")
            }).ToList();
        }

        /// <summary>
        /// Lazy lookup: the list is downloaded only if no earlier call filled the cache. The result
        /// is null when no control unit has that id.
        /// </summary>
        public async Task<CentraleEsportata> GetCentrale(Guid idCentrale)
        {
            if(_centrali == null)
                await GetCentraliUtente();
            return _centrali.FirstOrDefault(c => c.IdCentrale == idCentrale);
        }

        public async Task<List<GruppoSensoriEsportato>> GetGruppiSensoriCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<GruppoSensoriEsportato>>(
                "GetGruppiSensori", "api/CentraleApi", _host, StrAuth() +
                                                              "&idCentrale=" + idCentrale.ToString());
        }

        /// <summary>
        /// Does nothing; the fetched data is not stored locally by this repository.
        /// </summary>
        public void SetCentraliUtente(List<CentraleEsportata> centrali)
        {
            
        }

        /// <summary>
        /// Does nothing, like SetCentraliUtente.
        /// </summary>
        public void SetGruppiCentrale(List<GruppoSensoriEsportato> gruppi, Guid idCentrale)
        {
            
        }
        /// <summary>
        /// This and the following per-unit methods share one shape: an action name on the same
        /// controller, plus "&amp;idCentrale=&lt;guid&gt;" after the credentials. The result is
        /// whatever Deserializza returns.
        /// </summary>
        public async Task<List<UtenteCentraleEsportato>> GetUtentiCentrale(Guid idCentrale)
        {           
            return await ConnettoreWeb.Deserializza<List<UtenteCentraleEsportato>>(
                "GetUtentiCentrale", "api/CentraleApi", _host, $"{StrAuth()}&idCentrale={idCentrale}");
        }
        public async Task<List<ContattoEsportato>> GetContattiCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<ContattoEsportato>>(
                "GetContattiCentrale", "api/CentraleApi", _host, $"{StrAuth()}&idCentrale={idCentrale}");
        }
        public async Task<List<string>> GetAttrezzaturaCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<string>>(
                "GetAttrezzaturaCentrale", "api/CentraleApi", _host, $"{StrAuth()}&idCentrale={idCentrale}");
        }

        /// <summary>
        /// Filters by group rather than by control unit, so the extra parameter is idGruppo.
        /// </summary>
        public async Task<List<SensoreEsportato>> GetSensoriGruppo(Guid idGruppo)
        {
            return await ConnettoreWeb.Deserializza<List<SensoreEsportato>>(
                "GetSensoriGruppo", "api/CentraleApi", _host, $"{StrAuth()}&idGruppo={idGruppo}");
        }
        /// <summary>
        /// Lookup tables such as models, clients and communication device types send only the
        /// credentials, with no id.
        /// </summary>
        public async Task<List<ModelloCentraleEsportato>> GetModelliCentrali()
        {
            return await ConnettoreWeb.Deserializza<List<ModelloCentraleEsportato>>(
                "GetModelliCentrali", "api/CentraleApi", _host, StrAuth() ?? "" );
        }
        public async Task<List<UscitaEsportata>> GetUsciteCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<UscitaEsportata>>(
                "GetUsciteCentrale", "api/CentraleApi", _host, $"{StrAuth()}&idCentrale={idCentrale}");
        }
        public async Task<List<TelecameraEsportata>> GetTelecamereCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<TelecameraEsportata>>(
                "GetTelecamereCentrale", "api/CentraleApi", _host, $"{StrAuth()}&idCentrale={idCentrale}");
        }
        public async Task<List<ClienteEsportato>> GetClienti()
        {
            return await ConnettoreWeb.Deserializza<List<ClienteEsportato>>(
                "GetClienti", "api/CentraleApi", _host, StrAuth() ?? "");
        }
        public async Task<List<TipoPerifericaComunicazioneEsportata>> GetTipoPerifericaComunicazione()
        {
            return await ConnettoreWeb.Deserializza<List<TipoPerifericaComunicazioneEsportata>>(
                "GetTipoPerifericaComunicazione", "api/CentraleApi", _host, StrAuth() ?? "");
        }
        public async Task<List<ScadenzaCentraleEsportata>> GetScadenze(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<ScadenzaCentraleEsportata>>(
                "GetScadenze", "api/CentraleApi", _host, $"{StrAuth()}&idCentrale={idCentrale}");
        }

        /// <summary>
        /// Returns null when the group request yields null. Otherwise it flattens every group's
        /// Sensori and sorts them by Numero read as hexadecimal, so "09" (9) comes before "0A" (10)
        /// and "1F" (31). A Numero that is not valid hex makes int.Parse throw FormatException.
        /// </summary>
        public async Task<List<SensoreEsportato>> GetSensoriCentrale(Guid idCentrale)
        {
            List<GruppoSensoriEsportato> gruppi = await GetGruppiSensoriCentrale(idCentrale);
            if (gruppi == null)
                return null;
            return gruppi.SelectMany(g => g.Sensori).OrderBy
                (s => int.Parse(s.Numero, System.Globalization.NumberStyles.HexNumber)).ToList();
        }


    }
}
