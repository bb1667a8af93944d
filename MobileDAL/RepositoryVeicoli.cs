/*
 * Vehicle access against the constructor's host on api/VeicoloApi, through ConnettoreWeb helpers:
 * lists vehicles, posts a take-vehicle command as JSON and releases the current vehicle with a
 * bodiless POST.
 */
using Interfacce;
using System;
using System.Collections.Generic;
using System.Net.Http;
using ModelProject;
using System.Threading.Tasks;
using ModelProject.Bidirezionalita;

namespace MobileDAL
{
    public class RepositoryVeicoli : IRepositoryVeicoli
    {
        private readonly string _host;

        public RepositoryVeicoli(string host)
        {
            _host = host;
        }

        public async Task<List<VeicoloEsportato>> GetVeicoli()
        {
            return await ConnettoreWeb.Deserializza<List<VeicoloEsportato>>("GetVeicoli", "api/VeicoloApi", _host, "");
        }

        public async Task<string> PrendiVeicolo(PrendiVeicolo command)
        {
            return await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath("PrendiVeicolo", "api/VeicoloApi", _host), command);
        }

        public async Task<string> ScaricaVeicolo()
        {
            // The null is cast so that the compiler picks RichiestaPost's MultipartFormDataContent
            // overload; the request is sent with no content.
            return await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("ScaricaVeicolo", "api/VeicoloApi", _host), (MultipartFormDataContent)null);
        }
    }
}
