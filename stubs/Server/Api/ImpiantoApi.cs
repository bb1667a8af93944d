// Stand-in for the web server's api/Impianto controller: the panels' command lists, commands
// (checked against the panel codes and applied to groups, sensors and outputs), technical alarm
// closing, notes, code changes, panel creation, the communication peripheral and colleagues.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JalleNix;
using LibreriaComunicazioneComandi.ModelliComandi;
using Microsoft.AspNetCore.Builder;
using ModelProject;

namespace Server.Api
{
    public static class ImpiantoApi
    {
        public static void Mappa(WebApplication app)
        {
            #region Comandi

            app.Get("api/Impianto/Comandi/App", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                if (centrale == null)
                    return Risposte.Json(null);
                return Risposte.Json(r.Utente.Utente.ComandiAbilitati ? centrale.Comandi : new List<ModelProject.Bidirezionalita.Comando>());
            });

            // chiave1 is the TipoComandoCentrale, parametro (or chiave2) the number or id of the
            // group, sensor or output; codice is Base64(AES(panel code, key of the user's password)).
            app.Post("api/Impianto/EseguiComando", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                if (centrale == null)
                    return Risposte.Testo("Centrale non trovata");
                if (!r.Utente.Utente.ComandiAbilitati)
                    return Risposte.Testo("Utente non abilitato all'invio dei comandi");
                int tipo = r.Intero("chiave1") ?? -1;
                if (tipo >= 0 && (r.Intero("tipoRichiestaCodice") ?? 0) > 0)
                {
                    string codice = r.Testo("codice");
                    if (string.IsNullOrEmpty(codice))
                        return Risposte.Testo("Codice mancante: comando non eseguito");
                    string chiave = StatoServer.ChiaveWeb(r.Utente);
                    string usernameComando = r.Testo("usernameComando");
                    if (!centrale.CodiciComandi.Any(k => (string.IsNullOrEmpty(usernameComando) || string.Equals(k.Utente.Nome, usernameComando, StringComparison.OrdinalIgnoreCase))
                                                         && StatoServer.Cifra(k.Codice, chiave) == codice))
                        return Risposte.Testo("Codice errato: comando non eseguito");
                }
                return Risposte.Testo(Esegui(r.Stato, centrale, tipo, r.Testo("parametro") ?? r.Testo("chiave2"), r.Utente));
            });

            app.Post("api/Impianto/ChiudiAllarme", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                var evento = r.Stato.Eventi.FirstOrDefault(e => e.IdStoricoEvento == r.Id("idEvento") && e.IdCentrale == centrale?.Centrale.IdCentrale);
                if (evento == null)
                    return Risposte.Testo("Evento non trovato");
                if (r.Stato.AllarmiChiusi.Any(a => a.IdEvento == evento.IdStoricoEvento))
                    return Risposte.Testo("Allarme già chiuso");
                var chiusura = new ChiusuraAllarme
                {
                    IdEvento = evento.IdStoricoEvento,
                    IdCentrale = evento.IdCentrale,
                    Commento = r.Testo("commento"),
                    ConRiserva = (byte)(r.Intero("riserva") ?? 0)
                };
                r.Stato.AllarmiChiusi.Add(chiusura);
                r.Stato.AggiungiEvento(centrale, "Chiusura allarme tecnico",
                    $"{evento.NomeEvento} chiuso da {r.Utente.Utente.NomeCognome}{(chiusura.ConRiserva == 1 ? " con riserva" : "")}: {chiusura.Commento}",
                    TipoAllarmeEvento.Segnalazione, "Gestione", PaletteStd.Blue);
                return Risposte.Testo("OK");
            });

            #endregion

            #region Note e codici

            app.Post("api/Impianto/AggiungiNotaCentrale", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                if (centrale == null)
                    return Risposte.Testo("Centrale non trovata");
                string nota = r.Testo("nota");
                centrale.Centrale.Note = string.IsNullOrEmpty(centrale.Centrale.Note) ? nota : centrale.Centrale.Note + Environment.NewLine + nota;
                return Risposte.Testo("OK:" + centrale.Centrale.Note);
            });

            app.Post("api/Impianto/GetCodiciComandiCentrale", r => Risposte.Json(r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"))?.CodiciComandi.Select(k => k.Utente).ToList()));

            // KO-2: not allowed (message unreadable, panel or code user not found, operator
            // without sensitive info); KO-1: the old code is wrong; OK-0: changed.
            app.Post("api/Impianto/CambiaCodiceComandi", r =>
            {
                CambioCodiceUtente cambio;
                try
                {
                    string xml = StatoServer.Decifra(r.Testo("messaggio"), StatoServer.ChiaveWeb(r.Utente));
                    cambio = (CambioCodiceUtente)new XmlSerializer(typeof(CambioCodiceUtente)).Deserialize(new StringReader(xml));
                }
                catch (Exception)
                {
                    return Risposte.Testo("KO-2");
                }
                var codice = r.Stato.CentraleDi(r.Utente, cambio.IdCentrale)?.CodiciComandi.FirstOrDefault(k => k.Utente.IdUtenteComandi == cambio.IdUtenteComandi);
                if (codice == null || (r.Utente.Utente.IsOperatore && !r.Utente.Utente.PuoVisualizzareInfoSensibili))
                    return Risposte.Testo("KO-2");
                if (codice.Codice != cambio.CodiceVecchio)
                    return Risposte.Testo("KO-1");
                codice.Codice = cambio.CodiceNuovo;
                return Risposte.Testo("OK-0");
            });

            #endregion

            #region Creazione e periferica

            app.Post("api/Impianto/EseguiCreazioneCentrale", r =>
            {
                var dati = r.Json<CreazioneCentrale>();
                if (!r.Utente.Utente.CreazioneCentraliAbilitata)
                    return Risposte.Testo("Utente non abilitato alla creazione delle centrali");
                if (string.IsNullOrWhiteSpace(dati.NomeCentrale))
                    return Risposte.Testo("Nome della centrale mancante");
                if (dati.IdPersonalizzato && r.Stato.Centrali.Any(c => c.Centrale.IdNumerico == dati.IdCentrale))
                    return Risposte.Testo($"Esiste già una centrale con id {dati.IdCentrale}");
                var cliente = r.Stato.Cliente(dati.IdCliente);
                if (cliente == null && !string.IsNullOrWhiteSpace(dati.NomeCliente))
                {
                    cliente = new ClienteServer { Cliente = new ClienteEsportato { Id = Guid.NewGuid(), Numero = r.Stato.Clienti.Max(c => c.Cliente.Numero) + 1, Nome = dati.NomeCliente } };
                    r.Stato.Clienti.Add(cliente);
                }
                string idNumerico = dati.IdPersonalizzato ? dati.IdCentrale : (r.Stato.Centrali.Select(c => int.TryParse(c.Centrale.IdNumerico, out int n) ? n : 0).DefaultIfEmpty(1000).Max() + 1).ToString();
                var centrale = new CentraleServer
                {
                    Centrale = new CentraleEsportata
                    {
                        IdCentrale = Guid.NewGuid(),
                        Nome = dati.NomeCentrale,
                        NomeCentrale = dati.NomeCentrale,
                        IdNumerico = idNumerico,
                        Indirizzo = dati.Indirizzo,
                        IndirizzoCompleto = dati.Indirizzo,
                        IdCliente = cliente?.Cliente.Id,
                        NomeCliente = cliente?.Cliente.Nome,
                        TestMode = dati.MettiInTest,
                        CodiceInstallatore = dati.CodiceInstallatoreSpecifico ? dati.CodiceInstallatore : null,
                        Note = dati.ImpostaNote ? dati.Note : null,
                        IsContrattoAttivo = true,
                        UltimaTrasmissione = DateTime.Now
                    },
                    Periferica = dati
                };
                ImpostaPeriferica(r.Stato, centrale, dati);
                r.Stato.Centrali.Add(centrale);
                return Risposte.Testo("OK");
            });

            app.Post("api/Impianto/ModificaPerifericaComunicazione", r =>
            {
                var dati = r.Json<CreazioneCentrale>();
                var centrale = r.Stato.CentraleDi(r.Utente, Guid.TryParse(dati.IdCentrale, out Guid id) ? id : (Guid?)null);
                if (centrale == null)
                    return Risposte.Testo("Centrale non trovata");
                centrale.Periferica = dati;
                ImpostaPeriferica(r.Stato, centrale, dati);
                return Risposte.Testo("OK");
            });

            // The panel answers when it is alive; the time is that of its last transmission.
            app.Post("api/Impianto/TestPerifericaComunicazione", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                if (centrale == null)
                    return Risposte.Testo("COMM_ERROR");
                var tipo = r.Stato.TipiPeriferica.FirstOrDefault(t => t.Id == centrale.Centrale.IdPerifericaComunicazione);
                return Risposte.Json(new EsitoTestComunicazioneCentrale
                {
                    Riuscito = centrale.Centrale.IsAlive,
                    Messaggio = centrale.Centrale.IsAlive ? "Comunicazione con la centrale riuscita" : "La centrale non risponde",
                    Tempo = centrale.Centrale.UltimaTrasmissione.ToString("dd/MM/yyyy HH:mm:ss"),
                    Porta = centrale.Periferica?.Porta ?? tipo?.PortaDefault ?? 0,
                    Indirizzo = centrale.Periferica?.IpStatico
                });
            });

            #endregion

            // The other operators, with the distance of their last position from the given point.
            app.Post("api/Impianto/GetColleghi", r =>
            {
                double? latitudine = r.Numero("latitudine"), longitudine = r.Numero("longitudine");
                return Risposte.Json(r.Stato.Utenti
                    .Where(u => u.Utente.IsOperatore && u != r.Utente)
                    .Select(u =>
                    {
                        var collega = Collega(r.Stato, u);
                        if (latitudine != null && longitudine != null && u.Posizione != null)
                            collega.Distanza = Math.Round(StatoServer.Distanza(latitudine.Value, longitudine.Value, u.Posizione.Latitudine, u.Posizione.Longitudine), 1);
                        return collega;
                    })
                    .OrderBy(c => c.Distanza)
                    .ToList());
            });
        }

        public static CollegaEsportato Collega(StatoServer stato, UtenteServer utente)
        {
            var permesso = stato.Permessi.FirstOrDefault(p => p.IdOperatore == utente.Utente.IdOperatore && p.DataInizio <= DateTime.Now && p.DataFine >= DateTime.Now);
            return new CollegaEsportato
            {
                Username = utente.Utente.Username,
                Nome = utente.Utente.NomeCognome,
                NumeroTelefono = utente.Utente.Telefono,
                IdOperatore = utente.Utente.IdOperatore.Value,
                IsReperibile = utente.Utente.IsReperibile ?? false,
                UltimoAggiornamento = utente.Posizione?.DataRilevazione ?? default(DateTime),
                PermessoAttuale = permesso?.EnumTipoPermesso,
                HaSedeLocalizzata = utente.Utente.HaSedeLocalizzata
            };
        }

        /// <summary>
        /// Applies a command to the panel. DONE: the panel has done it; OK: passed on to it.
        /// </summary>
        private static string Esegui(StatoServer stato, CentraleServer centrale, int tipo, string bersaglio, UtenteServer utente)
        {
            bool Trovato(Guid id, string numero) => string.Equals(id.ToString(), bersaglio, StringComparison.OrdinalIgnoreCase) || numero == bersaglio;
            var gruppo = centrale.Gruppi.FirstOrDefault(g => Trovato(g.Id, g.Numero));
            var sensore = centrale.Gruppi.SelectMany(g => g.Sensori).FirstOrDefault(s => Trovato(s.Id, s.Numero));
            var uscita = centrale.Uscite.FirstOrDefault(u => Trovato(u.Id, u.Numero));
            string nome;
            TipoAllarmeEvento categoria = TipoAllarmeEvento.Segnalazione;
            switch ((TipoComandoCentrale)tipo)
            {
                case TipoComandoCentrale.InserimentoTotale:
                case TipoComandoCentrale.DisinserimentoTotale:
                    bool inserisci = tipo == (int)TipoComandoCentrale.InserimentoTotale;
                    centrale.Gruppi.ForEach(g => { g.Stato = inserisci ? "I" : "R"; g.UltimoAggiornamentoStato = DateTime.Now; });
                    nome = inserisci ? "Inserimento totale" : "Disinserimento totale";
                    categoria = inserisci ? TipoAllarmeEvento.Inserimento : TipoAllarmeEvento.Disinserimento;
                    break;
                case TipoComandoCentrale.InserisciGruppo:
                case TipoComandoCentrale.DisinserisciGruppo:
                case TipoComandoCentrale.InserimentoParzialeGruppo:
                case TipoComandoCentrale.InserimentoIstantaneoGruppo:
                    if (gruppo == null)
                        return "Gruppo non trovato";
                    // R at rest (disarmed); I armed, P partly, T instantly.
                    gruppo.Stato = tipo == (int)TipoComandoCentrale.DisinserisciGruppo ? "R" : tipo == (int)TipoComandoCentrale.InserisciGruppo ? "I" : tipo == (int)TipoComandoCentrale.InserimentoParzialeGruppo ? "P" : "T";
                    gruppo.UltimoAggiornamentoStato = DateTime.Now;
                    nome = (gruppo.Stato == "R" ? "Disinserimento gruppo " : "Inserimento gruppo ") + gruppo.Nome;
                    categoria = gruppo.Stato == "R" ? TipoAllarmeEvento.Disinserimento : TipoAllarmeEvento.Inserimento;
                    break;
                case TipoComandoCentrale.EsclusioneSensore:
                case TipoComandoCentrale.InclusioneSensore:
                    if (sensore == null)
                        return "Sensore non trovato";
                    sensore.Stato = tipo == (int)TipoComandoCentrale.EsclusioneSensore ? "S" : "R";
                    sensore.UltimoAggiornamentoStato = DateTime.Now;
                    nome = (sensore.Stato == "S" ? "Esclusione sensore " : "Inclusione sensore ") + sensore.Nome;
                    break;
                case TipoComandoCentrale.AttivazioneUscita:
                case TipoComandoCentrale.DisattivazioneUscita:
                    if (uscita == null)
                        return "Uscita non trovata";
                    // E active, A at rest.
                    uscita.Stato = tipo == (int)TipoComandoCentrale.AttivazioneUscita ? "E" : "A";
                    uscita.UltimoAggiornamentoStato = DateTime.Now;
                    nome = (uscita.Stato == "E" ? "Attivazione uscita " : "Disattivazione uscita ") + uscita.Nome;
                    break;
                default:
                    // Scenarios, polling, codes and technician commands have no state here.
                    return "OK";
            }
            centrale.Centrale.UltimaTrasmissione = DateTime.Now;
            stato.AggiungiEvento(centrale, nome, $"{nome} da app ({utente.Utente.NomeCognome})", categoria, "Comando", PaletteStd.Teal);
            return "DONE";
        }

        private static void ImpostaPeriferica(StatoServer stato, CentraleServer centrale, CreazioneCentrale dati)
        {
            var modello = stato.ModelliCentrali.FirstOrDefault(m => m.Id == dati.IdModello);
            var tipo = stato.TipiPeriferica.FirstOrDefault(t => t.Id == dati.TipoPerifericaComunicazione);
            if (modello != null)
            {
                centrale.Centrale.IdModelloCentrale = modello.Id;
                centrale.Centrale.Modello = modello.Nome;
            }
            centrale.Centrale.IdPerifericaComunicazione = tipo?.Id;
            centrale.Centrale.PerifericaComunicazione = tipo?.Nome;
        }
    }
}
