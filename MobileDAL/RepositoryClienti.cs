/*
 * Fetches client records for the mobile data layer. Each method sends a named request, together
 * with the host given at construction, through ConnettoreWeb.Deserializza and returns the
 * deserialized models.
 */
using Interfacce;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MobileDAL
{
    public class RepositoryClienti : IRepositoryClienti
    {
        private readonly string _host;

        public RepositoryClienti(string host)
        {
            _host = host;
        }

        public async Task<List<ClienteEsportato>> GetClienti(bool elencoShrink = false)
        {
            var elencoClienti = await ConnettoreWeb.Deserializza<List<ClienteEsportato>>(
                "GetClienti", "api/CentraleApi", _host, $"elencoShrink={elencoShrink}");
           return elencoClienti;
        }

        public async Task<ClienteEsportato> GetCliente(Guid idCliente)
        {
            return await ConnettoreWeb.Deserializza<ClienteEsportato>(
                "GetCliente", "api/CentraleApi", _host,
                string.Format("idCliente={0}", idCliente));
        }

        public async Task<List<ContattoEsportato>> GetContattiCliente(Guid idCliente)
        {
            // Unlike the two calls above, this request goes to api/ClienteApi rather than
            // api/CentraleApi.
            return await ConnettoreWeb.Deserializza<List<ContattoEsportato>>(
               "GetContattiCliente", "api/ClienteApi", _host,
                   string.Format("idCliente={0}", idCliente));
        }
    }
}
