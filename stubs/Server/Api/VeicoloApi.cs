// Stand-in for the web server's api/VeicoloApi controller: the company vehicles; a vehicle taken
// is the operator's (UtenteEsportato.IdVeicoloOperatore) until he returns it.
using System.Linq;
using Microsoft.AspNetCore.Builder;
using ModelProject.Bidirezionalita;

namespace Server.Api
{
    public static class VeicoloApi
    {
        public static void Mappa(WebApplication app)
        {
            app.Get("api/VeicoloApi/GetVeicoli", r => Risposte.Json(r.Stato.Veicoli));

            app.Post("api/VeicoloApi/PrendiVeicolo", r =>
            {
                var dati = r.Json<PrendiVeicolo>();
                var veicolo = r.Stato.Veicoli.FirstOrDefault(v => v.IdVeicolo == dati.IdVeicolo);
                if (!r.Utente.Utente.GestioneVeicoliAbilitata)
                    return Risposte.Testo("Utente non abilitato alla gestione dei veicoli");
                if (veicolo == null)
                    return Risposte.Testo("Veicolo non trovato");
                var conducente = r.Stato.Utenti.FirstOrDefault(u => u.Utente.IdVeicoloOperatore == veicolo.IdVeicolo);
                if (conducente != null && conducente != r.Utente)
                    return Risposte.Testo($"Veicolo già in uso da {conducente.Utente.NomeCognome}");
                r.Utente.Utente.IdVeicoloOperatore = veicolo.IdVeicolo;
                return Risposte.Testo("OK");
            });

            app.Post("api/VeicoloApi/ScaricaVeicolo", r =>
            {
                if (r.Utente.Utente.IdVeicoloOperatore == null)
                    return Risposte.Testo("Nessun veicolo in carico");
                r.Utente.Utente.IdVeicoloOperatore = null;
                return Risposte.Testo("OK");
            });
        }
    }
}
