/*
 * Reads company data from the server: the company catalogue, company details and app parameters,
 * and it uploads logo images, all through ConnettoreWeb. The host given to the constructor selects
 * the server for the api/azienda calls. The parameterless constructor leaves the host null, so
 * only the catalogue call, which uses a fixed address, does not depend on it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ModelProject;
namespace MobileDAL
{
    public class RepositoryAziende : Interfacce.IRepositoryAziende
    {
        private readonly string _host;

        public RepositoryAziende()
        {
        }

        public RepositoryAziende(string host)
        {
            _host = host;
        }

        public async Task<List<AziendaEsportata>> GetAziendeTorlerix()
        {
            // XML catalogue fetched with a 60-second timeout and no token; null on failure.
            return await ConnettoreWeb.Deserializza<List<AziendaEsportata>>(@"http://apps-catalog.example/app.xml", 60, true);
        }

        public event Interfacce.AziendeAggiornateHandler AziendeAggiornate;

        public Task SetAziende(List<AziendaEsportata> aziende)
        {
            return null;
        }


        public async Task<DatiAzienda> GetDatiAzienda()
        {
            return await ConnettoreWeb.Deserializza<DatiAzienda>("DatiAzienda", "api/azienda", _host);

        }

        public async Task<ParametriApp> GetParametriApp()
        {
            return await ConnettoreWeb.Deserializza<ParametriApp>("GetParametriApp", "api/azienda", _host);
        }

        /// <summary>
        /// Only non-empty images are added, so passing null for one uploads just the other; the
        /// post is authenticated.
        /// </summary>
        public async Task<string> UpdateLoghi(byte[] icona, byte[] logo)
        {
            var c = new MultipartFormDataContent();
            if (icona != null && icona.Length > 0)
                c.Add(new ByteArrayContent(icona), "icona", @"icona.jpg");
            if (logo != null && logo.Length > 0)
                c.Add(new ByteArrayContent(logo), "logo", @"logo.jpg");
            return await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("UpdateLoghi", "api/azienda", _host), c, 60, true);
        }
    }
}
