// Stand-in for the web server's api/SegnalazioneApi controller: tickets and their chat, the
// intervention lists (per panel, client, operator, nearby) and the state updates of the
// intervention's responsible, feedback.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using ModelProject;
using ModelProject.Bidirezionalita;
using TicketEnumerazioni;

namespace Server.Api
{
    public static class SegnalazioneApi
    {
        public static void Mappa(WebApplication app)
        {
            #region Ticket

            app.Get("api/SegnalazioneApi/GetTipiTicket", r => Risposte.Json(r.Stato.TipiTicket));

            app.Get("api/SegnalazioneApi/GetTicketCentrale", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                return Risposte.Json(ElencoTicket(r, r.Stato.Ticket.Where(t => centrale != null && t.IdCentrale == centrale.Centrale.IdCentrale)));
            });

            app.Get("api/SegnalazioneApi/GetTicketCliente", r =>
            {
                Guid? idCliente = r.Id("idCliente");
                bool ammesso = r.Utente.Utente.IsOperatore || idCliente == r.Utente.Utente.IdCliente;
                return Risposte.Json(ElencoTicket(r, r.Stato.Ticket.Where(t => ammesso && t.IdCliente == idCliente)));
            });

            app.Get("api/SegnalazioneApi/GetTicket", r => Risposte.Json(TicketDi(r, r.Id("idTicket"))));

            app.Get("api/SegnalazioneApi/SetTicketLetto", r =>
            {
                var ticket = TicketDi(r, r.Id("idTicket"));
                if (ticket == null)
                    return Risposte.Testo("Ticket non trovato");
                if (!r.Stato.TicketLetti.Contains(ticket.IdTicket))
                    r.Stato.TicketLetti.Add(ticket.IdTicket);
                return Risposte.Testo("OK");
            });

            app.Post("api/SegnalazioneApi/NuovoTicket", r =>
            {
                var dati = r.Json<NuovoTicket>();
                var centrale = r.Stato.CentraleDi(r.Utente, dati.CentraleId);
                var cliente = r.Stato.Cliente(dati.ClienteId ?? centrale?.Centrale.IdCliente ?? r.Utente.Utente.IdCliente);
                if (cliente == null)
                    return Risposte.Testo("Cliente non trovato");
                var ticket = new TicketEsportato
                {
                    IdTicket = Guid.NewGuid(),
                    CodiceTicket = "TK-" + (r.Stato.Ticket.Count + 1).ToString("0000"),
                    IdCliente = cliente.Cliente.Id,
                    IdNumericoCliente = cliente.Cliente.Numero,
                    NomeCliente = cliente.Cliente.Nome,
                    IdCentrale = centrale?.Centrale.IdCentrale,
                    IdHexCentrale = centrale?.Centrale.IdNumerico,
                    NomeCentrale = centrale?.Centrale.Nome,
                    ModelloCentrale = centrale?.Centrale.Modello,
                    PerifericaComunicazioneCentrale = centrale?.Centrale.PerifericaComunicazione,
                    ContrattoAttivo = centrale?.Centrale.IsContrattoAttivo,
                    Titolo = dati.Titolo,
                    Messaggio = dati.Messaggio,
                    DataCreazione = DateTime.Now,
                    UltimoAggiornamento = DateTime.Now,
                    StatoTicket = StatoTicket.Aperto,
                    FromAzienda = r.Utente.Utente.IsOperatore,
                    ApertoDa = string.IsNullOrWhiteSpace(dati.Nome) ? r.Utente.Utente.NomeCognome : dati.Nome,
                    DescrizioneEventoAssociato = r.Stato.Eventi.FirstOrDefault(e => e.IdStoricoEvento == dati.StoricoId)?.NomeEvento,
                    TipoTicketId = dati.CategoriaId,
                    Visibilita = (int)(dati.VisibileCliente ? EnumVisibilita.Tutti : EnumVisibilita.Azienda),
                    Origine = (int)dati.OrigineTicket,
                    Aggiornamenti = new List<AggiornamentoTicketEsportato>()
                };
                r.Stato.Ticket.Add(ticket);
                r.Stato.AllegatiTicket[ticket.IdTicket] = dati.Allegati ?? new List<AllegatoTicketEsportato>();
                return Risposte.Testo("{\"ris\":true}");
            });

            // A message in a ticket's chat (or a new ticket without IdTicket); the reply is the
            // time it was stored.
            app.Get("api/SegnalazioneApi/SetSegnalazioni", r =>
            {
                var segnalazione = r.Json<SegnalazioneEsportata>("segnalazione");
                DateTime adesso = DateTime.Now;
                if (segnalazione.IdTicket == null)
                {
                    var centrale = r.Stato.CentraleDi(r.Utente, segnalazione.IdCentrale);
                    var cliente = r.Stato.Cliente(segnalazione.IdCliente ?? centrale?.Centrale.IdCliente ?? r.Utente.Utente.IdCliente);
                    if (cliente == null)
                        return Risposte.Testo("Cliente non trovato");
                    r.Stato.Ticket.Add(new TicketEsportato
                    {
                        IdTicket = Guid.NewGuid(),
                        CodiceTicket = "TK-" + (r.Stato.Ticket.Count + 1).ToString("0000"),
                        IdCliente = cliente.Cliente.Id,
                        NomeCliente = cliente.Cliente.Nome,
                        IdCentrale = centrale?.Centrale.IdCentrale,
                        NomeCentrale = centrale?.Centrale.Nome,
                        Titolo = segnalazione.Titolo,
                        Messaggio = segnalazione.Messaggio,
                        DataCreazione = adesso,
                        UltimoAggiornamento = adesso,
                        StatoTicket = StatoTicket.Aperto,
                        FromAzienda = r.Utente.Utente.IsOperatore,
                        ApertoDa = segnalazione.NomeUtente ?? r.Utente.Utente.NomeCognome,
                        TipoTicketId = int.TryParse(segnalazione.Tipo, out int tipo) ? tipo : (int?)null,
                        Aggiornamenti = new List<AggiornamentoTicketEsportato>()
                    });
                    return Risposte.Testo(adesso.ToString("s"));
                }
                var ticket = TicketDi(r, segnalazione.IdTicket);
                if (ticket == null)
                    return Risposte.Testo("Ticket non trovato");
                if (ticket.StatoTicket == StatoTicket.Chiuso)
                    return Risposte.Testo("Il ticket è chiuso");
                ticket.Aggiornamenti.Add(new AggiornamentoTicketEsportato
                {
                    IdAggiornamento = Guid.NewGuid(),
                    Messaggio = segnalazione.Messaggio,
                    Stato = ticket.Stato,
                    FromAzienda = r.Utente.Utente.IsOperatore,
                    DataAggiornamento = adesso,
                    NomeOperatore = r.Utente.Utente.IsOperatore ? r.Utente.Utente.NomeCognome : null,
                    Nome = r.Utente.Utente.NomeCognome
                });
                ticket.UltimoAggiornamento = adesso;
                return Risposte.Testo(adesso.ToString("s"));
            });

            app.Get("api/SegnalazioneApi/SetFeedbackUtente", r =>
            {
                r.Stato.Feedback.Add(r.Json<DiLaTuaEsportata>("dilatua"));
                return Risposte.Json(true);
            });

            #endregion

            #region Interventi

            // Oldest first: the page scrolls to the last one, the newest.
            app.Get("api/SegnalazioneApi/GetAggiornamentiIntervento", r => Risposte.Json(InterventoApi.Intervento(r, r.Id("idIntervento"))?.Aggiornamenti.OrderBy(a => a.Data).ToList()));

            app.Get("api/SegnalazioneApi/GetIntervento", r =>
            {
                var intervento = InterventoApi.Intervento(r, r.Id("idIntervento"));
                return Risposte.Json(intervento == null ? null : StatoServer.Prepara(intervento, r.Utente));
            });

            app.Get("api/SegnalazioneApi/GetInterventiCentrale", r =>
                Risposte.Json(ElencoInterventi(r, i => i.IdCentraleGuid != null && i.IdCentraleGuid == r.Id("idCentrale"))));

            // Without idCliente every intervention the user may see.
            app.Get("api/SegnalazioneApi/GetInterventiClienti", r =>
            {
                Guid? idCliente = r.Id("idCliente");
                bool soloSenzaCentrale = r.Bool("soloSenzaCentrale", false);
                return Risposte.Json(ElencoInterventi(r, i => (idCliente == null || i.IdCliente == idCliente) && (!soloSenzaCentrale || i.IdCentraleGuid == null)));
            });

            // The user's own: for an operator those he is responsible for (and, with
            // includiPartecipanti, those he takes part in); open ones or closed ones.
            app.Get("api/SegnalazioneApi/GetInterventiCliente", r =>
            {
                bool chiusi = r.Bool("visualizzaChiusi", false);
                bool partecipanti = r.Bool("includiPartecipanti", true);
                Guid? io = r.Utente.Utente.IdOperatore;
                return Risposte.Json(ElencoInterventi(r, i => StatoServer.IsChiuso(i) == chiusi
                    && (!r.Utente.Utente.IsOperatore || i.IdOperatoreAssegnato == io || (partecipanti && i.OperatoriIntervento != null && i.OperatoriIntervento.Any(o => o.IdOperatore == io)))));
            });

            app.Get("api/SegnalazioneApi/GetPianificaOperatore", r =>
            {
                Guid? idOperatore = r.Id("idOperatore");
                return Risposte.Json(ElencoInterventi(r, i => i.IdOperatoreAssegnato == idOperatore || (i.OperatoriIntervento != null && i.OperatoriIntervento.Any(o => o.IdOperatore == idOperatore))));
            });

            // Open interventions within distanzaMassima km of the point, nearest first.
            app.Get("api/SegnalazioneApi/GetInterventiVicini", r =>
            {
                if (!r.Utente.Utente.IsOperatore || !r.Utente.Utente.PuoVisualizzareInfoInterventi)
                    return Risposte.Json(ApiResult<List<InterventoEsportato>>.NewError("UNAUTHORIZED"));
                double? latitudine = r.Numero("latitudine"), longitudine = r.Numero("longitudine");
                if (latitudine == null || longitudine == null)
                    return Risposte.Json(ApiResult<List<InterventoEsportato>>.NewError("POSIZIONE_MANCANTE"));
                double massima = r.Numero("distanzaMassima") ?? 5;
                var vicini = r.Stato.InterventiDi(r.Utente)
                    .Select(i => StatoServer.Prepara(i, r.Utente))
                    .Where(i => !StatoServer.IsChiuso(i) && i.Latitudine != null && i.Longitudine != null)
                    .ToList();
                vicini.ForEach(i => i.Distanza = Math.Round(StatoServer.Distanza(latitudine.Value, longitudine.Value, i.Latitudine.Value, i.Longitudine.Value), 1));
                return Risposte.Json(ApiResult<List<InterventoEsportato>>.NewResult(vicini.Where(i => i.Distanza <= massima).OrderBy(i => i.Distanza).ToList()));
            });

            // The responsible's state changes; Aperto gives the intervention back.
            app.Get("api/SegnalazioneApi/SetAggiornamentoIntervento", r =>
            {
                var intervento = InterventoApi.Intervento(r, r.Id("idIntervento"));
                if (intervento == null)
                    return Risposte.Testo("Intervento non trovato");
                var i = intervento.Intervento;
                if (StatoServer.IsChiuso(i))
                    return Risposte.Testo("Intervento chiuso");
                var stato = (StatoIntervento)(r.Intero("stato") ?? 0);
                Guid? io = r.Utente.Utente.IdOperatore;
                i.StatoIntervento = stato;
                if (stato == StatoIntervento.Aperto)
                {
                    if (i.IdOperatoreAssegnato == io)
                    {
                        i.IdOperatoreAssegnato = null;
                        i.OperatoreAssegnato = null;
                    }
                    i.OperatoriIntervento?.RemoveAll(o => o.IdOperatore == io);
                }
                else if (r.Utente.Utente.IsOperatore)
                {
                    var operatore = InterventoApi.Assegna(i, r.Utente, stato, i.IdOperatoreAssegnato == null || i.IdOperatoreAssegnato == io || stato == StatoIntervento.PresoInCarico);
                    if (stato == StatoIntervento.InCorso)
                    {
                        operatore.DataInizio = operatore.DataInizio ?? DateTime.Now;
                        i.DataInizio = i.DataInizio ?? DateTime.Now;
                    }
                    else if (stato == StatoIntervento.Concluso)
                    {
                        operatore.DataFine = i.DataFine = DateTime.Now;
                    }
                }
                string commento = r.Testo("commento");
                StatoServer.AggiungiAggiornamento(intervento, r.Utente, string.IsNullOrWhiteSpace(commento) ? "Stato aggiornato: " + stato : commento, i.Stato);
                return Risposte.Testo("OK");
            });

            #endregion
        }

        private static TicketEsportato TicketDi(Richiesta r, Guid? idTicket) =>
            r.Stato.Ticket.FirstOrDefault(t => t.IdTicket == idTicket && (r.Utente.Utente.IsOperatore || t.IdCliente == r.Utente.Utente.IdCliente));

        /// <summary>
        /// Newest first; the chat only when restituisciAggiornamenti is true.
        /// </summary>
        private static List<TicketEsportato> ElencoTicket(Richiesta r, IEnumerable<TicketEsportato> ticket)
        {
            var elenco = StatoServer.Copia(ticket.OrderByDescending(t => t.UltimoAggiornamento).ToList());
            if (!r.Bool("restituisciAggiornamenti", false))
                elenco.ForEach(t => t.Aggiornamenti = null);
            return elenco;
        }

        private static List<InterventoEsportato> ElencoInterventi(Richiesta r, Func<InterventoEsportato, bool> filtro) =>
            r.Stato.InterventiDi(r.Utente)
                .Select(i => StatoServer.Prepara(i, r.Utente))
                .Where(filtro)
                .OrderByDescending(i => i.DataPianificato ?? i.UltimoAggiornamento)
                .ToList();
    }
}
