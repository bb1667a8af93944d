/*
 * Provides the IRepositoryVeicoli operations without any server access. The constructor keeps the
 * credentials and host, but every method returns a task completed with null.
 */
using Interfacce;
using ModelProject;
using System.Threading.Tasks;
using CrittografiaMobileStandardProject;
using LibreriaComunicazioneComandi.ModelliComandi;
using System.Collections.Generic;

namespace MobileDAL.OldRepositories
{
    public class OldRepositoryVeicoli : IRepositoryVeicoli
    {
        readonly string _username;
        readonly string _password;
        readonly string _host;

        public OldRepositoryVeicoli(string username, string password, string host)
        {
            _username = username;
            _password = password;
            _host = host;
        }

        /// <summary>
        /// Callers get null here, not an empty list, and must handle that.
        /// </summary>
        public async Task<List<VeicoloEsportato>> GetVeicoli() => null;

        public async Task<string> PrendiVeicolo(ModelProject.Bidirezionalita.PrendiVeicolo command) => null;

        public async Task<string> ScaricaVeicolo() => null;
    }
}
