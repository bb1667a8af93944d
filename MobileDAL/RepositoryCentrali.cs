/*
 * Gives the mobile data layer read access to centrali and their related records by sending named
 * requests under api/CentraleApi to the host given at construction. Each query method turns its
 * argument, if any, into a single name=value parameter and passes it to ConnettoreWeb.Deserializza
 * together with the request name, the path and the stored host. It then returns whatever comes
 * back for the expected model type. CheckHasCentrali is the exception: it uses
 * ConnettoreWeb.Richiesta to get raw text and interprets that text as a boolean. The host is the
 * only state the methods share, and none of them relies on another having run first.
 */
using Interfacce;
using ModelProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CrittografiaMobileStandardProject;
using LibreriaComunicazioneComandi.ModelliComandi;

namespace MobileDAL
{
    public class RepositoryCentrali : IRepositoryCentrali
    {
        /// <summary>
        /// Host passed to every ConnettoreWeb call; it is set once in the constructor and never
        /// changed afterwards.
        /// </summary>
        private readonly string _host;

        public RepositoryCentrali(string host)
        {
            _host = host;
        }

        public async Task<bool> CheckHasCentrali()
        {
            string risposta = await ConnettoreWeb.Richiesta("Any", "api/CentraleApi", _host);

            bool valore;
            // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
            // whitespace allowed. Any other reply, such as an empty string or "yes", falls through
            // to true, so only a readable "false" makes this return false.
            if (bool.TryParse(risposta, out valore))
            {
                return valore;
            }
            else
            {
                return true;
            }
        }

        public List<CentraleEsportata> CaricaCentraliUtente()
        {
            return new List<CentraleEsportata>();
        }

        public async Task<List<CentraleListItem>> GetCentraliUtente(Guid? idCliente = null)
        {
            // With no client id the parameter string is empty and the request carries no filter.
            // With an id, the Guid is written in its default hyphenated form, for example
            // idCliente=00000000-0000-0000-0000-000000000001.
            string parametri = idCliente.HasValue ? string.Format("idCliente={0}", idCliente) : string.Empty;
            var elencoCentrali = await ConnettoreWeb.Deserializza<List<CentraleListItem>>(
                "GetCentraliShrink", "api/CentraleApi", _host,
             parametri);
            return elencoCentrali;
        }

        /// <summary>
        /// This lookup and the ones below follow one pattern: the request name selects the server
        /// action, and the single parameter carries the id as idCentrale=&lt;guid&gt;.
        /// </summary>
        public async Task<CentraleEsportata> GetCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<CentraleEsportata>(
              "GetCentrale", "api/CentraleApi", _host,
                 string.Format("idCentrale={0}", idCentrale));
        }

        public async Task<List<GruppoSensoriEsportato>> GetGruppiSensoriCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<GruppoSensoriEsportato>>(
           "GetGruppiSensori", "api/CentraleApi", _host,
              string.Format("idCentrale={0}", idCentrale));
        }

        public void SetCentraliUtente(List<CentraleEsportata> centrali)
        {
        }

        public void SetGruppiCentrale(List<GruppoSensoriEsportato> gruppi, Guid idCentrale)
        {
        }

        public async Task<List<UtenteCentraleEsportato>> GetUtentiCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<UtenteCentraleEsportato>>(
            "GetUtentiCentrale", "api/CentraleApi", _host,
               string.Format("idCentrale={0}", idCentrale));
        }

        public async Task<List<ContattoEsportato>> GetContattiCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<ContattoEsportato>>(
            "GetContattiCentrale", "api/CentraleApi", _host,
               string.Format("idCentrale={0}", idCentrale));
        }

        public async Task<List<string>> GetAttrezzaturaCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<string>>(
            "GetAttrezzaturaCentrale", "api/CentraleApi", _host,
               string.Format("idCentrale={0}", idCentrale));
        }

        /// <summary>
        /// This call is keyed by a group id rather than a centrale id, so its parameter name is
        /// idGruppo.
        /// </summary>
        public async Task<List<SensoreEsportato>> GetSensoriGruppo(Guid idGruppo)
        {
            return await ConnettoreWeb.Deserializza<List<SensoreEsportato>>(
            "GetSensoriGruppo", "api/CentraleApi", _host,
               string.Format("idGruppo={0}", idGruppo));
        }

        /// <summary>
        /// This catalogue lookup takes no id, so it passes no parameter string at all;
        /// GetTipoPerifericaComunicazione does the same.
        /// </summary>
        public async Task<List<ModelloCentraleEsportato>> GetModelliCentrali()
        {
            return
                await
                    ConnettoreWeb.Deserializza<List<ModelloCentraleEsportato>>(
                        "GetModelliCentrali",
                        "api/CentraleApi", _host);
        }

        public async Task<List<UscitaEsportata>> GetUsciteCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<UscitaEsportata>>(
              "GetUsciteCentrale", "api/CentraleApi", _host,
                 string.Format("idCentrale={0}", idCentrale));
        }

        public async Task<List<TelecameraEsportata>> GetTelecamereCentrale(Guid idCentrale)
        {
            return
                await
                    ConnettoreWeb.Deserializza<List<TelecameraEsportata>>(
                        "GetTelecamereCentrale",
                        "api/CentraleApi", _host, string.Format("idCentrale={0}", idCentrale));
        }

        public async Task<List<TipoPerifericaComunicazioneEsportata>> GetTipoPerifericaComunicazione()
        {
            return await ConnettoreWeb.Deserializza<List<TipoPerifericaComunicazioneEsportata>>(
               "GetTipoPerifericaComunicazione", "api/CentraleApi", _host);
        }

        public async Task<List<ScadenzaCentraleEsportata>> GetScadenze(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<ScadenzaCentraleEsportata>>(
                "GetScadenze", "api/CentraleApi", _host,
               string.Format("idCentrale={0}", idCentrale));
        }

        /// <summary>
        /// Uses the GetSensori action for the whole centrale, whereas GetSensoriGruppo returns only
        /// the sensors of one group.
        /// </summary>
        public async Task<List<SensoreEsportato>> GetSensoriCentrale(Guid idCentrale)
        {
            return await ConnettoreWeb.Deserializza<List<SensoreEsportato>>(
              "GetSensori", "api/CentraleApi", _host,
                 string.Format("idCentrale={0}", idCentrale));
        }
    }
}
