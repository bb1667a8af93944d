// Stand-in for the web server's api/StoricoApi controller: the event history of the panels the
// session's user may see (one panel, or all of them for Guid.Empty) and the events' media.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using ModelProject;

namespace Server.Api
{
    public static class StoricoApi
    {
        /// <summary>
        /// Most events sent for one request, the newest of those asked for.
        /// </summary>
        private const int EventiPerPagina = 5;

        public static void Mappa(WebApplication app)
        {
            // nuovi (default): the latest events after data; nuovi=false: the latest ones before data.
            app.Get("api/StoricoApi/GetStoricoEventiData", r =>
            {
                DateTime data = r.Data("data") ?? DateTime.MinValue;
                var eventi = Eventi(r).OrderByDescending(e => e.Data);
                return Risposte.Json(r.Bool("nuovi", true)
                    ? Prepara(r, eventi.Where(e => e.Data > data).Take(EventiPerPagina))
                    : Prepara(r, eventi.Where(e => e.Data < data).Take(EventiPerPagina)));
            });

            // From vecchio up to the end of the day data.
            app.Get("api/StoricoApi/GetStoricoEventiPeriodoData", r =>
            {
                DateTime fine = (r.Data("data") ?? DateTime.Today).Date.AddDays(1);
                DateTime inizio = r.Data("vecchio") ?? DateTime.MinValue;
                return Risposte.Json(Prepara(r, Eventi(r).Where(e => e.Data >= inizio && e.Data < fine).OrderByDescending(e => e.Data)));
            });

            app.Get("api/StoricoApi/GetEvento", r => Risposte.Json(Prepara(r, Eventi(r).Where(e => e.IdStoricoEvento == r.Id("idEvento"))).FirstOrDefault()));

            app.Get("api/StoricoApi/GetInformazioniAggiuntiveStoricoEventi", r =>
            {
                var evento = Prepara(r, Eventi(r).Where(e => e.IdStoricoEvento == r.Id("idEvento"))).FirstOrDefault();
                if (evento == null)
                    return Risposte.Json(null);
                return Risposte.Json(new InformazioniStoricoEventoEsportato { IdEvento = evento.IdStoricoEvento, IdCentrale = evento.IdCentrale, InfoAggiuntive = evento.InfoAggiuntive });
            });
        }

        /// <summary>
        /// Events of the panel asked for (all visible panels for Guid.Empty or no id).
        /// </summary>
        private static IEnumerable<StoricoEventoEsportato> Eventi(Richiesta r)
        {
            Guid idCentrale = r.Id("idCentrale") ?? Guid.Empty;
            var centrali = r.Stato.CentraliDi(r.Utente).Select(c => c.Centrale.IdCentrale).ToList();
            return r.Stato.Eventi.Where(e => centrali.Contains(e.IdCentrale) && (idCentrale == Guid.Empty || e.IdCentrale == idCentrale));
        }

        /// <summary>
        /// Copies with the media addresses made absolute on this server.
        /// </summary>
        private static List<StoricoEventoEsportato> Prepara(Richiesta r, IEnumerable<StoricoEventoEsportato> eventi)
        {
            var copie = StatoServer.Copia(eventi.ToList());
            foreach (var info in copie.Where(e => e.InfoAggiuntive != null).SelectMany(e => e.InfoAggiuntive))
            {
                info.Url = r.Assoluto(info.Url);
                info.UrlThb = r.Assoluto(info.UrlThb);
                info.UrlDownload = r.Assoluto(info.UrlDownload);
            }
            return copie;
        }
    }
}
