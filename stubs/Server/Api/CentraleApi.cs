// Stand-in for the web server's api/CentraleApi and api/ClienteApi controllers: the panels the
// session's user may see, with their groups, sensors, outputs, users, contacts, cameras and
// deadlines, the clients and the reference lists.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using ModelProject;

namespace Server.Api
{
    public static class CentraleApi
    {
        public static void Mappa(WebApplication app)
        {
            #region Centrali

            app.Get("api/CentraleApi/Any", r => Risposte.Testo(r.Stato.CentraliDi(r.Utente).Any() ? "true" : "false"));

            app.Get("api/CentraleApi/GetCentraliShrink", r =>
            {
                Guid? idCliente = r.Id("idCliente");
                return Risposte.Json(r.Stato.CentraliDi(r.Utente)
                    .Select(c => c.Centrale)
                    .Where(c => idCliente == null || c.IdCliente == idCliente)
                    .Select(c => new CentraleListItem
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
                        Stringa = c.Stringa
                    })
                    .ToList());
            });

            app.Get("api/CentraleApi/GetCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Centrale));
            app.Get("api/CentraleApi/GetGruppiSensori", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Gruppi));
            app.Get("api/CentraleApi/GetUtentiCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Utenti));
            app.Get("api/CentraleApi/GetContattiCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Contatti));
            app.Get("api/CentraleApi/GetAttrezzaturaCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Attrezzatura));
            app.Get("api/CentraleApi/GetUsciteCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Uscite));
            app.Get("api/CentraleApi/GetTelecamereCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Telecamere));
            app.Get("api/CentraleApi/GetScadenze", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Scadenze.OrderBy(s => s.DataOccorrenza).ToList()));
            app.Get("api/CentraleApi/GetSensori", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.Gruppi.SelectMany(g => g.Sensori).ToList()));
            app.Get("api/CentraleApi/GetSensoriGruppo", r => Risposte.Json(r.Stato.CentraliDi(r.Utente).SelectMany(c => c.Gruppi).FirstOrDefault(g => g.Id == r.Id("idGruppo"))?.Sensori));
            app.Get("api/CentraleApi/GetModelliCentrali", r => Risposte.Json(r.Stato.ModelliCentrali));
            app.Get("api/CentraleApi/GetTipoPerifericaComunicazione", r => Risposte.Json(r.Stato.TipiPeriferica));

            #endregion

            #region Clienti

            // Operators see every client, the other users their own; the short list carries
            // only id, number and name.
            app.Get("api/CentraleApi/GetClienti", r =>
            {
                var clienti = r.Stato.Clienti.Select(c => c.Cliente)
                    .Where(c => r.Utente.Utente.IsOperatore || c.Id == r.Utente.Utente.IdCliente);
                if (r.Bool("elencoShrink", false))
                    clienti = clienti.Select(c => new ClienteEsportato { Id = c.Id, Numero = c.Numero, Nome = c.Nome });
                return Risposte.Json(clienti.OrderBy(c => c.Nome).ToList());
            });

            app.Get("api/CentraleApi/GetCliente", r => Risposte.Json(ClienteDi(r)?.Cliente));
            app.Get("api/ClienteApi/GetContattiCliente", r => Risposte.Json(ClienteDi(r)?.Contatti));

            #endregion
        }

        private static ClienteServer ClienteDi(Richiesta r)
        {
            var cliente = r.Stato.Cliente(r.Id("idCliente"));
            return cliente != null && (r.Utente.Utente.IsOperatore || cliente.Cliente.Id == r.Utente.Utente.IdCliente) ? cliente : null;
        }
    }
}
