// Stand-in for the web server's api/InterventoApi controller: new interventions, the technicians'
// operations on them, distances and times, the report that closes them, and the lists the report
// is written from.
using System;
using System.Collections.Generic;
using System.Linq;
using JalleNix;
using Microsoft.AspNetCore.Builder;
using ModelProject;
using ModelProject.Bidirezionalita;
using TicketEnumerazioni;

namespace Server.Api
{
    public static class InterventoApi
    {
        /// <summary>
        /// Average speed the travel times are computed with.
        /// </summary>
        private const double KmOrari = 50;

        private static readonly Dictionary<OperazioneOperatoreIntervento, string> Operazioni = new Dictionary<OperazioneOperatoreIntervento, string>
        {
            { OperazioneOperatoreIntervento.Inizia, "Lavoro iniziato" },
            { OperazioneOperatoreIntervento.Concludi, "Lavoro concluso" },
            { OperazioneOperatoreIntervento.Sospendi, "Lavoro sospeso" },
            { OperazioneOperatoreIntervento.PresaInCarico, "Partecipazione all'intervento" },
            { OperazioneOperatoreIntervento.Scarica, "Intervento lasciato" }
        };

        public static void Mappa(WebApplication app)
        {
            #region Elenchi

            app.Get("api/InterventoApi/GetArticoli", r => Risposte.Json(r.Stato.Articoli));
            // The user's colleagues: the report adds the user himself apart.
            app.Get("api/InterventoApi/GetTecnici", r => Risposte.Json(r.Stato.Utenti.Where(u => u.Utente.IsOperatore && u != r.Utente).Select(u => ImpiantoApi.Collega(r.Stato, u)).ToList()));
            app.Get("api/InterventoApi/GetManutenzioni", r => Risposte.Json(r.Stato.Manutenzioni));
            app.Get("api/InterventoApi/GetTipologieCausaleIntervento", r => Risposte.Json(r.Stato.TipologieCausale));
            app.Get("api/InterventoApi/GetTipiIntervento", r => Risposte.Json(r.Stato.TipiIntervento));

            // The client's e-mail and the e-mail contacts of the client and of the panel.
            app.Get("api/InterventoApi/GetIndirizziEmailSuggeriti", r =>
            {
                var intervento = Intervento(r, r.Id("idIntervento"))?.Intervento;
                if (intervento == null)
                    return Risposte.Json(null);
                var cliente = r.Stato.Cliente(intervento.IdCliente);
                var contatti = (cliente?.Contatti ?? new List<ContattoEsportato>())
                    .Concat(r.Stato.CentraleDi(r.Utente, intervento.IdCentraleGuid)?.Contatti ?? new List<ContattoEsportato>());
                return Risposte.Json(new[] { cliente?.Cliente.Email }
                    .Concat(contatti.Where(c => c.Tipo == (int)TipoContatto.Email).Select(c => c.Contatto))
                    .Where(e => !string.IsNullOrWhiteSpace(e))
                    .Distinct()
                    .ToList());
            });

            #endregion

            #region Nuovo intervento e relazione

            app.Post("api/InterventoApi/NuovoIntervento", r =>
            {
                var dati = r.Json<NuovoIntervento>();
                var centrale = r.Stato.CentraleDi(r.Utente, dati.IdCentrale)?.Centrale;
                var cliente = r.Stato.Cliente(dati.IdCliente ?? centrale?.IdCliente)?.Cliente;
                var tecnico = r.Stato.Operatore(dati.TecnicoAssegnato);
                var tipo = r.Stato.TipiIntervento.FirstOrDefault(t => t.Id == dati.TipoIntervento);
                if (string.IsNullOrWhiteSpace(dati.Titolo))
                    return Risposte.Testo("Titolo mancante");
                var intervento = new InterventoServer
                {
                    Intervento = new InterventoEsportato
                    {
                        IdIntervento = Guid.NewGuid(),
                        CodiceIntervento = "INT-" + (r.Stato.Interventi.Count + 1).ToString("0000"),
                        Titolo = dati.Titolo,
                        Descrizione = dati.Descrizione,
                        IdCliente = cliente?.Id,
                        IdNumericoCliente = cliente?.Numero,
                        NomeCliente = cliente?.Nome,
                        RagioneSociale = cliente?.Nome,
                        IdCentraleGuid = centrale?.IdCentrale,
                        IdCentrale = centrale?.IdNumerico,
                        NomeCentrale = centrale?.Nome,
                        ContrattoAttivo = centrale?.IsContrattoAttivo,
                        Indirizzo = dati.Indirizzo ?? centrale?.Indirizzo ?? cliente?.Indirizzo,
                        Citta = dati.Citta ?? centrale?.Citta ?? cliente?.Citta,
                        Cap = dati.Cap ?? centrale?.Cap ?? cliente?.CAP,
                        Provincia = dati.Provincia ?? centrale?.Provincia ?? cliente?.Provincia,
                        Telefono = dati.Telefono ?? cliente?.Telefono,
                        Latitudine = centrale?.Latitudine ?? cliente?.Latitudine,
                        Longitudine = centrale?.Longitudine ?? cliente?.Longitudine,
                        Priorita = (int)dati.Priorita,
                        Visibilita = (int)dati.Visibilita,
                        Origine = (int)dati.Origine,
                        TipoInterventoId = tipo?.Id,
                        TipoIntervento = tipo?.Nome,
                        DataCreazione = DateTime.Now,
                        DataApertura = DateTime.Now,
                        DataPianificato = dati.DataPianificata,
                        OperatoreCreazione = r.Utente.Utente.NomeCognome,
                        NumeroTecniciRichiesti = 1,
                        OperatoriIntervento = new List<OperatoreInterventoEsportato>(),
                        StatoIntervento = tecnico != null ? StatoIntervento.AssegnatoATecnico : dati.DataPianificata != null ? StatoIntervento.PianificatoNonAssegnato : StatoIntervento.Aperto
                    }
                };
                if (tecnico != null)
                    Assegna(intervento.Intervento, tecnico, StatoIntervento.AssegnatoATecnico);
                StatoServer.AggiungiAggiornamento(intervento, r.Utente, "Intervento aperto da app", intervento.Intervento.Stato);
                r.Stato.Interventi.Add(intervento);
                return Risposte.Testo("OK");
            });

            // The report closes the intervention.
            app.Post("api/InterventoApi/SendRelazioneIntervento", r =>
            {
                var relazione = r.Json<RelazioneSerializzabile>();
                var intervento = Intervento(r, relazione.IdIntervento);
                if (intervento == null)
                    return Risposte.Testo("Intervento non trovato");
                if (StatoServer.IsChiuso(intervento.Intervento))
                    return Risposte.Testo("Intervento già chiuso");
                var i = intervento.Intervento;
                intervento.Relazione = relazione;
                i.DataInizio = relazione.DataInizio ?? i.DataInizio;
                i.DataFine = relazione.DataFine ?? DateTime.Now;
                i.DataChiusura = DateTime.Now;
                i.NoteRelazione = relazione.Note;
                i.NoteRelazioneInterne = relazione.NoteInterne;
                i.RichiestoProseguimentoLavoro = relazione.RichiestoProseguimentoLavoro;
                i.TipoMetodologiaSvolgimento = relazione.TipoMetodologiaSvolgimento;
                i.Causali = relazione.Causali?.Select(c => new CausaleInterventoEsportata { Id = c.Id, Nome = c.Nome }).ToList();
                i.StatoIntervento = StatoIntervento.Chiuso;
                StatoServer.AggiungiAggiornamento(intervento, r.Utente, "Relazione inviata: " + relazione.Note, i.Stato);
                return Risposte.Testo("OK");
            });

            #endregion

            #region Distanze e tempi

            app.Get("api/InterventoApi/GetDistanzaIntervento", r =>
            {
                var intervento = Intervento(r, r.Id("idIntervento"));
                if (intervento == null)
                    return Risposte.Json(null);
                return Risposte.Json(Distanze(r.Stato, intervento.Intervento, r.Utente, (CalcolaDistanza)(r.Intero("tipoCalcoloDistanza") ?? 0),
                    r.Bool("ignoraSedeOperatore", false), r.Intero("tipoMetodologiaSvolgimento")));
            });

            app.Post("api/InterventoApi/GetDistanzaIntervento", r =>
            {
                var parametri = r.Json<ParametriRichiestaDistanzaIntervento>();
                var intervento = Intervento(r, parametri.IdIntervento);
                if (intervento == null)
                    return Risposte.Testo("Intervento non trovato");
                return Risposte.Json((parametri.ParametriOperatori ?? new List<ParametriOperatoreRichiestaDistanzaIntervento>())
                    .Where(p => r.Stato.Operatore(p.IdOperatore) != null)
                    .Select(p => Distanze(r.Stato, intervento.Intervento, r.Stato.Operatore(p.IdOperatore), p.TipoCalcoloKm, p.IgnoraSedeOperatore, p.TipoMetodologiaSvolgimento))
                    .ToList());
            });

            // Minutes from the start to the end (or to now while in progress).
            app.Get("api/InterventoApi/GetTempoIntervento", r =>
            {
                var i = Intervento(r, r.Id("idIntervento"))?.Intervento;
                if (i == null)
                    return Risposte.Json(null);
                int? Minuti(DateTime? inizio, DateTime? fine) => inizio == null ? (int?)null : (int)((fine ?? DateTime.Now) - inizio.Value).TotalMinutes;
                return Risposte.Json(new InformazioniTempoInterventoEsportate
                {
                    MinutiIntervento = Minuti(i.DataInizio, i.DataFine),
                    TempiTecnici = (i.OperatoriIntervento ?? new List<OperatoreInterventoEsportato>())
                        .Where(o => o.DataInizio != null)
                        .Select(o => new InformazioniTempoInterventoTecnicoEsportate { IdOperatore = o.IdOperatore, MinutiIntervento = Minuti(o.DataInizio, o.DataFine).Value })
                        .ToList()
                });
            });

            #endregion

            #region Operazioni dei tecnici

            // Responsible when nobody (or the user) is; participant when someone else is and the
            // team is not full.
            app.Get("api/InterventoApi/GetPossibilitaPresaInCaricoIntervento", r =>
            {
                var intervento = Intervento(r, r.Id("idIntervento"));
                if (intervento == null)
                    return Risposte.Json(null);
                var i = StatoServer.Prepara(intervento, r.Utente);
                bool aperto = !StatoServer.IsChiuso(i) && r.Utente.Utente.IsOperatore;
                bool libero = i.IdOperatoreAssegnato == null || i.IdOperatoreAssegnato == r.Utente.Utente.IdOperatore;
                return Risposte.Json(new InformazioniPresaInCaricoEsportate
                {
                    Responsabile = aperto && libero,
                    Partecipante = aperto && !libero && !i.IsPartecipante && i.NumeroTecniciAttuali < i.NumeroTecniciRichiesti
                });
            });

            // 4 joins the team, 1 starts, 3 suspends, 2 ends, 5 leaves the intervention.
            app.Get("api/InterventoApi/SetOperazioneOperatoreIntervento", r =>
            {
                var intervento = Intervento(r, r.Id("idIntervento"));
                if (intervento == null)
                    return Risposte.Testo("Intervento non trovato");
                var i = intervento.Intervento;
                var operazione = (OperazioneOperatoreIntervento)(r.Intero("operazione") ?? 0);
                if (!Operazioni.ContainsKey(operazione))
                    return Risposte.Testo("Operazione non valida");
                var operatore = i.OperatoriIntervento?.FirstOrDefault(o => o.IdOperatore == r.Utente.Utente.IdOperatore);
                if (operazione == OperazioneOperatoreIntervento.PresaInCarico)
                {
                    if (operatore == null)
                        operatore = Assegna(i, r.Utente, StatoIntervento.PresoInCarico, false);
                }
                else if (operatore == null)
                    return Risposte.Testo("L'operatore non partecipa all'intervento");
                switch (operazione)
                {
                    case OperazioneOperatoreIntervento.Inizia:
                        operatore.StatoTecnico = StatoIntervento.InCorso;
                        operatore.DataInizio = DateTime.Now;
                        if (i.StatoIntervento != StatoIntervento.InCorso)
                        {
                            i.StatoIntervento = StatoIntervento.InCorso;
                            i.DataInizio = i.DataInizio ?? DateTime.Now;
                        }
                        break;
                    case OperazioneOperatoreIntervento.Concludi:
                        operatore.StatoTecnico = StatoIntervento.Concluso;
                        operatore.DataFine = DateTime.Now;
                        break;
                    case OperazioneOperatoreIntervento.Sospendi:
                        operatore.StatoTecnico = StatoIntervento.Sospeso;
                        break;
                    case OperazioneOperatoreIntervento.Scarica:
                        i.OperatoriIntervento.Remove(operatore);
                        break;
                }
                StatoServer.AggiungiAggiornamento(intervento, r.Utente, r.Testo("commento") ?? Operazioni[operazione], (int)(operatore.StatoTecnico ?? i.StatoIntervento));
                return Risposte.Testo("OK");
            });

            app.Post("api/InterventoApi/ConcludiOperatoreIntervento", r =>
            {
                var dati = r.Json<ConcludiOperatoreIntervento>();
                var intervento = Intervento(r, dati.IdIntervento);
                var operatore = intervento?.Intervento.OperatoriIntervento?.FirstOrDefault(o => o.IdOperatore == dati.IdOperatore);
                if (operatore == null)
                    return Risposte.Testo("L'operatore non partecipa all'intervento");
                operatore.StatoTecnico = StatoIntervento.Chiuso;
                operatore.DataFine = operatore.DataFine ?? DateTime.Now;
                operatore.CalcolaDistanza = dati.TipoCalcoloKm;
                StatoServer.AggiungiAggiornamento(intervento, r.Utente, dati.Commento ?? $"{operatore.Nome} ha concluso il suo lavoro", (int)StatoIntervento.Chiuso);
                return Risposte.Testo("OK");
            });

            #endregion
        }

        public static InterventoServer Intervento(Richiesta r, Guid? idIntervento) => r.Stato.InterventiDi(r.Utente).FirstOrDefault(i => i.Intervento.IdIntervento == idIntervento);

        /// <summary>
        /// Puts the operator in the team, and in charge of the intervention when responsabile.
        /// </summary>
        public static OperatoreInterventoEsportato Assegna(InterventoEsportato intervento, UtenteServer operatore, StatoIntervento stato, bool responsabile = true)
        {
            if (responsabile)
            {
                intervento.IdOperatoreAssegnato = operatore.Utente.IdOperatore;
                intervento.OperatoreAssegnato = operatore.Utente.NomeCognome;
            }
            intervento.OperatoriIntervento = intervento.OperatoriIntervento ?? new List<OperatoreInterventoEsportato>();
            var presente = intervento.OperatoriIntervento.FirstOrDefault(o => o.IdOperatore == operatore.Utente.IdOperatore);
            if (presente == null)
            {
                presente = new OperatoreInterventoEsportato { IdOperatore = operatore.Utente.IdOperatore.Value, Nome = operatore.Utente.NomeCognome, HaSedeLocalizzata = operatore.Utente.HaSedeLocalizzata };
                intervento.OperatoriIntervento.Add(presente);
            }
            presente.StatoTecnico = stato;
            return presente;
        }

        /// <summary>
        /// Straight-line distances from the seat (the operator's own unless ignored) and from his
        /// previous intervention of the day; Richieste is what the calculation type asks for.
        /// </summary>
        private static InformazioniDistanzaEsportate Distanze(StatoServer stato, InterventoEsportato intervento, UtenteServer operatore, CalcolaDistanza tipo, bool ignoraSede, int? metodologia)
        {
            InformazioniPercorsoEsportate Percorso(double? latitudine, double? longitudine)
            {
                if (latitudine == null || longitudine == null || intervento.Latitudine == null || intervento.Longitudine == null)
                    return null;
                double km = Math.Round(StatoServer.Distanza(latitudine.Value, longitudine.Value, intervento.Latitudine.Value, intervento.Longitudine.Value), 1);
                return new InformazioniPercorsoEsportate { Km = km, Secondi = (int)(km / KmOrari * 3600) };
            }
            InformazioniPercorsoEsportate Somma(InformazioniPercorsoEsportate a, InformazioniPercorsoEsportate b) =>
                a == null || b == null ? a ?? b : new InformazioniPercorsoEsportate { Km = a.Km + b.Km, Secondi = a.Secondi + b.Secondi };

            var sede = !ignoraSede && operatore.Utente.HaSedeLocalizzata && operatore.Sede != null ? operatore.Sede : stato.Sede;
            var daSede = Percorso(sede?.Latitudine, sede?.Longitudine);
            DateTime giorno = (intervento.DataInizio ?? intervento.DataPianificato ?? DateTime.Now).Date;
            var precedente = stato.Interventi.Select(i => i.Intervento)
                .Where(i => i.IdIntervento != intervento.IdIntervento && i.Latitudine != null && i.OperatoriIntervento != null && i.OperatoriIntervento.Any(o => o.IdOperatore == operatore.Utente.IdOperatore))
                .Where(i => (i.DataInizio ?? i.DataPianificato)?.Date == giorno && (i.DataInizio ?? i.DataPianificato) < (intervento.DataInizio ?? intervento.DataPianificato ?? DateTime.Now))
                .OrderByDescending(i => i.DataInizio ?? i.DataPianificato)
                .FirstOrDefault();
            var daPrecedente = Percorso(precedente?.Latitudine, precedente?.Longitudine);

            InformazioniPercorsoEsportate richieste;
            if (metodologia != null && metodologia != (int)TipoMetodologiaSvolgimento.SulPosto && metodologia != (int)TipoMetodologiaSvolgimento.Sconosciuto)
                richieste = new InformazioniPercorsoEsportate();
            else
                switch (tipo)
                {
                    case CalcolaDistanza.DaSedePiuRitorno:
                    case CalcolaDistanza.DaSedeOperatorePiuRitorno:
                        richieste = Somma(daSede, daSede);
                        break;
                    case CalcolaDistanza.UltimoIntervento:
                        richieste = daPrecedente ?? daSede;
                        break;
                    case CalcolaDistanza.UltimoInterventoPiuRitorno:
                    case CalcolaDistanza.UltimoInterventoPiuRitornoSedeOperatore:
                        richieste = Somma(daPrecedente ?? daSede, daSede);
                        break;
                    case CalcolaDistanza.NonCalcolare:
                        richieste = new InformazioniPercorsoEsportate();
                        break;
                    default:
                        richieste = daSede;
                        break;
                }
            return new InformazioniDistanzaEsportate { IdOperatore = operatore.Utente.IdOperatore, DaSede = daSede, DaInterventoPrecedente = daPrecedente, Richieste = richieste };
        }
    }
}
