// Stand-in for the web server's api/azienda controller: company data, app parameters and logos.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using ModelProject;

namespace Server.Api
{
    public static class AziendaApi
    {
        public static void Mappa(WebApplication app)
        {
            app.Get("api/azienda/DatiAzienda", r => Risposte.Json(r.Stato.DatiAzienda));

            // The operator's notice is sent until he has confirmed reading it.
            app.Get("api/azienda/GetParametriApp", r =>
            {
                var parametri = StatoServer.Copia(r.Stato.ParametriApp);
                if (!r.Utente.Utente.IsOperatore || r.Utente.MessaggioAccessoLetto)
                    parametri.MessaggioAccessoOperatore = null;
                return Risposte.Json(parametri);
            });

            app.Post("api/azienda/UpdateLoghi", r =>
            {
                if (r.UtenteDaToken() == null)
                    return Risposte.Errore(401, "Token non valido");
                var icona = r.Modulo?.Files["icona"];
                var logo = r.Modulo?.Files["logo"];
                if (icona != null)
                    r.Stato.DatiAzienda.IconaAzienda = Base64(icona);
                if (logo != null)
                    r.Stato.DatiAzienda.LogoAzienda = Base64(logo);
                return Risposte.Testo("OK");
            }, false);
        }

        private static string Base64(IFormFile file)
        {
            using (var memoria = new MemoryStream())
            {
                file.CopyTo(memoria);
                return Convert.ToBase64String(memoria.ToArray());
            }
        }
    }
}
