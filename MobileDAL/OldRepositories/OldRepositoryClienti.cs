/*
 * Reads client data from the same web API as the control-unit repository, and authenticates each
 * request with the same user/password query. Only the client list is fetched. The single-client
 * and client-contact methods throw NotSupportedException because no web service backs them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Interfacce;
using ModelProject;

namespace MobileDAL.OldRepositories
{
    public class OldRepositoryClienti: IRepositoryClienti
    {
        private readonly string _username;
        private readonly string _password;
        private readonly string _host;


        public OldRepositoryClienti(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;
        }

        /// <summary>
        /// Builds the same credential query as the control-unit repository: the username is
        /// URL-encoded and the password is appended unchanged.
        /// </summary>
        private string StrAuth()
        {
            return $"user={WebUtility.UrlEncode(_username)}&psw={_password}";
        }

        // Non c'è il webservice
        public async Task<ClienteEsportato> GetCliente(Guid idCliente)
        {
            throw new NotSupportedException("Servizio non disponibile");
        }

        /// <summary>
        /// elencoShrink is ignored, so both values fetch the full client list from the GetClienti
        /// action.
        /// </summary>
        public async Task<List<ClienteEsportato>> GetClienti(bool elencoShrink = false)
        {
            return await ConnettoreWeb.Deserializza<List<ClienteEsportato>>("GetClienti", "api/CentraleApi",
                _host, StrAuth());
        }
        // Non c'è il webservice
        public async Task<List<ContattoEsportato>> GetContattiCliente(Guid idCliente)
        {
            throw new NotSupportedException("Servizio non disponibile");
        }


    }
}
