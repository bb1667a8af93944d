// Stand-in for the web server's api/login token endpoint and its api/UtenteApi controller: session,
// phone tokens, positions, patrol visits and the operators' leave requests.
using System;
using System.Linq;
using LibreriaComunicazioneComandi.ModelliComandi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using ModelProject;
using ModelProject.Bidirezionalita;

namespace Server.Api
{
    public static class UtenteApi
    {
        public static void Mappa(WebApplication app)
        {
            #region Accesso

            // grant_type=password: the password field is Base64(AES(password, app key)).
            app.Post("api/login", r =>
            {
                TokenServer token = null;
                if (r.Testo("grant_type") == "password")
                {
                    var utente = r.Stato.Utente(r.Testo("username"));
                    if (utente != null && StatoServer.Cifra(utente.Password, StatoServer.ChiaveApp) == r.Testo("password"))
                        token = r.Stato.NuovoToken(utente);
                }
                else if (r.Testo("grant_type") == "refresh_token")
                {
                    var vecchio = r.Stato.Token.FirstOrDefault(t => t.RefreshToken == r.Testo("refresh_token"));
                    if (vecchio != null)
                    {
                        r.Stato.Token.Remove(vecchio);
                        token = r.Stato.NuovoToken(r.Stato.Utente(vecchio.Username));
                    }
                }
                if (token == null)
                    return Results.Content("{\"error\":\"invalid_grant\",\"error_description\":\"Credenziali non valide\"}", "application/json", statusCode: 400);
                return Risposte.Json(new
                {
                    access_token = token.AccessToken,
                    token_type = "bearer",
                    expires_in = (int)r.Stato.DurataToken.TotalSeconds,
                    refresh_token = token.RefreshToken
                });
            }, false);

            app.Get("api/UtenteApi/GetEsitoLogin", r =>
            {
                var utente = r.UtenteDaToken();
                if (utente == null)
                    return Risposte.Errore(401, "Token non valido o scaduto");
                r.Stato.UsernameSessione = utente.Utente.Username;
                string token = r.Contesto.Request.Headers.Authorization.ToString().Substring(7).Trim();
                return Risposte.Json(new EsitoLogin { Utente = utente.Utente, Riuscito = true, CodiceRisultato = 0, AccessToken = token });
            }, false);

            app.Post("api/UtenteApi/ConfermaLetturaMessaggioAccesso", r =>
            {
                r.Utente.MessaggioAccessoLetto = true;
                return Risposte.Testo("OK");
            });

            #endregion

            #region Telefono e posizione

            app.Get("api/UtenteApi/GetSetTokenTelefono", r =>
            {
                Telefono(r, r.Json<InformazioniTelefonoEsportate>("token")).Loggato = true;
                return Risposte.Testo("OK");
            });

            app.Get("api/UtenteApi/GetEseguiLogout", r =>
            {
                Telefono(r, r.Json<InformazioniTelefonoEsportate>("token")).Loggato = r.Bool("loggato", false);
                return Risposte.Testo("OK");
            });

            app.Get("api/UtenteApi/GetSetStatusInvioNotifiche", r =>
            {
                Telefono(r, r.Json<InformazioniTelefonoEsportate>("token")).NotificheAbilitate = r.Bool("abilitate", true);
                return Risposte.Json("OK");
            });

            // With a Bearer token the position is the token's user's; without, the session's.
            app.Post("api/UtenteApi/ArchiviaLocalizzazione", r =>
            {
                bool conToken = r.Contesto.Request.Headers.Authorization.Count > 0;
                var utente = conToken ? r.UtenteDaToken() : r.Utente;
                if (utente == null)
                    return Risposte.Errore(401, "Token non valido o scaduto");
                utente.Posizione = r.Json<InfoLocalizzazione>();
                return Risposte.Testo("OK");
            }, false);

            app.Get("api/UtenteApi/CreaPassaggioPattuglia", r =>
            {
                var centrale = r.Stato.CentraleDi(r.Utente, r.Id("idCentrale"));
                if (!r.Utente.Utente.IsOperatore)
                    return Risposte.Json(new EsitoPassaggioPattuglia { Errore = "Solo gli operatori possono registrare un passaggio" });
                if (centrale == null)
                    return Risposte.Json(new EsitoPassaggioPattuglia { Errore = "Centrale non trovata" });
                var passaggio = new InformazioniPassaggioPattuglia
                {
                    IdOperatore = r.Utente.Utente.IdOperatore.Value,
                    IdCentrale = centrale.Centrale.IdCentrale,
                    DataPassaggio = DateTime.Now,
                    NomeOperatore = r.Utente.Utente.NomeCognome,
                    Latitudine = r.Numero("latitudine"),
                    Longitudine = r.Numero("longitudine")
                };
                r.Stato.Passaggi.Add(passaggio);
                return Risposte.Json(new EsitoPassaggioPattuglia { Salvato = true, Messaggio = $"Passaggio registrato presso {centrale.Centrale.Nome} alle {passaggio.DataPassaggio:HH:mm}" });
            });

            #endregion

            #region Permessi operatore

            app.Post("api/UtenteApi/RichiediPermessoOperatore", r =>
            {
                var richiesta = r.Json<RichiestaPermessoOperatore>();
                if (!r.Utente.Utente.IsOperatore)
                    return Risposte.Testo("Richiesta riservata agli operatori");
                if (richiesta.DataFine <= richiesta.DataInizio)
                    return Risposte.Testo("La fine del permesso deve seguire l'inizio");
                r.Stato.Permessi.Add(new PermessoOperatoreEsportato
                {
                    IdPermessoOperatore = Guid.NewGuid(),
                    IdOperatore = r.Utente.Utente.IdOperatore.Value,
                    NomeOperatore = r.Utente.Utente.NomeCognome,
                    Titolo = richiesta.Titolo,
                    Descrizione = richiesta.Descrizione,
                    EnumTipoPermesso = richiesta.TipoPermesso,
                    DataRichiesta = DateTime.Now,
                    DataInizio = richiesta.DataInizio,
                    DataFine = richiesta.DataFine,
                    Eliminabile = true
                });
                return Risposte.Testo("OK");
            });

            // One operator's leaves (the session's when idOperatore is missing) or everybody's,
            // those ending from daData on.
            app.Get("api/UtenteApi/GetPermessiRichiestiOperatore", r =>
            {
                Guid? idOperatore = r.Id("idOperatore") ?? r.Utente.Utente.IdOperatore;
                DateTime? daData = r.Data("daData");
                return Risposte.Json(r.Stato.Permessi
                    .Where(p => r.Bool("tuttiGliOperatori", false) || p.IdOperatore == idOperatore)
                    .Where(p => daData == null || p.DataFine >= daData)
                    .OrderBy(p => p.DataInizio)
                    .ToList());
            });

            app.Get("api/UtenteApi/GetPermessoOperatore", r => Risposte.Json(r.Stato.Permessi.FirstOrDefault(p => p.IdPermessoOperatore == r.Id("idPermesso"))));

            // Only the operator's own leave that is still deletable goes.
            app.Get("api/UtenteApi/EliminaPermessoOperatore", r =>
            {
                var permesso = r.Stato.Permessi.FirstOrDefault(p => p.IdPermessoOperatore == r.Id("idPermesso"));
                if (permesso == null || !permesso.Eliminabile || permesso.IdOperatore != r.Utente.Utente.IdOperatore)
                    return Risposte.Testo("false");
                r.Stato.Permessi.Remove(permesso);
                return Risposte.Testo("true");
            });

            #endregion
        }

        private static TelefonoServer Telefono(Richiesta r, InformazioniTelefonoEsportate informazioni)
        {
            var telefono = r.Stato.Telefoni.FirstOrDefault(t => t.Informazioni.IdentificativoTelefono == informazioni.IdentificativoTelefono);
            if (telefono == null)
            {
                telefono = new TelefonoServer { NotificheAbilitate = true };
                r.Stato.Telefoni.Add(telefono);
            }
            telefono.Informazioni = informazioni;
            return telefono;
        }
    }
}
