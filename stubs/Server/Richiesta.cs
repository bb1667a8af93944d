// Stand-in for the web server's request handling: reads what the app sends (query, form, JSON
// body, Bearer token) and writes its replies (plain text unquoted, JSON with Newtonsoft defaults).
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Server
{
    public class Richiesta
    {
        public HttpContext Contesto { get; private set; }
        public StatoServer Stato { get; private set; }
        /// <summary>
        /// The user of the session opened last.
        /// </summary>
        public UtenteServer Utente { get; private set; }
        public IFormCollection Modulo { get; private set; }
        public string Corpo { get; private set; }

        #region Parametri

        /// <summary>
        /// A value from the query string, or else from the posted form.
        /// </summary>
        public string Testo(string nome)
        {
            var valore = Contesto.Request.Query[nome];
            if (valore.Count == 0 && Modulo != null)
                valore = Modulo[nome];
            return valore.Count == 0 ? null : valore.ToString();
        }

        public Guid? Id(string nome) => Guid.TryParse(Testo(nome), out Guid id) ? id : (Guid?)null;

        public bool Bool(string nome, bool predefinito) => bool.TryParse(Testo(nome), out bool valore) ? valore : predefinito;

        public int? Intero(string nome) => int.TryParse(Testo(nome), NumberStyles.Integer, CultureInfo.InvariantCulture, out int valore) ? valore : (int?)null;

        public double? Numero(string nome) => double.TryParse(Testo(nome), NumberStyles.Float, CultureInfo.InvariantCulture, out double valore) ? valore : (double?)null;

        /// <summary>
        /// Dates come as ToString("G", InvariantCulture), e.g. 03/15/2024 14:05:00.
        /// </summary>
        public DateTime? Data(string nome) => DateTime.TryParse(Testo(nome), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime valore) ? valore : (DateTime?)null;

        public T Json<T>() => JsonConvert.DeserializeObject<T>(Corpo ?? "", StatoServer.Impostazioni);

        public T Json<T>(string nome) => JsonConvert.DeserializeObject<T>(Testo(nome) ?? "", StatoServer.Impostazioni);

        public UtenteServer UtenteDaToken()
        {
            string intestazione = Contesto.Request.Headers.Authorization.ToString();
            return intestazione.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? Stato.UtenteDaToken(intestazione.Substring(7).Trim()) : null;
        }

        /// <summary>
        /// Media paths of data.json ("/media/…") become addresses on this server.
        /// </summary>
        public string Assoluto(string url) => url != null && url.StartsWith("/") ? "http://" + Contesto.Request.Host + url : url;

        #endregion

        private static async Task<Richiesta> Leggi(HttpContext contesto, StatoServer stato)
        {
            var richiesta = new Richiesta { Contesto = contesto, Stato = stato };
            if (contesto.Request.HasFormContentType)
            {
                richiesta.Modulo = await contesto.Request.ReadFormAsync();
            }
            else
            {
                using (var lettore = new StreamReader(contesto.Request.Body))
                    richiesta.Corpo = await lettore.ReadToEndAsync();
            }
            return richiesta;
        }

        /// <summary>
        /// Maps one endpoint: the handler runs under the state's lock; without an open session
        /// the call gets 401, unless sessione is false.
        /// </summary>
        public static void Mappa(WebApplication app, string metodo, string percorso, Func<Richiesta, IResult> gestore, bool sessione = true)
        {
            app.MapMethods(percorso, new[] { metodo }, async (HttpContext contesto, StatoServer stato) =>
            {
                var richiesta = await Leggi(contesto, stato);
                lock (stato.Blocco)
                {
                    richiesta.Utente = stato.UtenteSessione;
                    if (sessione && richiesta.Utente == null)
                        return Risposte.Errore(401, "Sessione assente");
                    return gestore(richiesta);
                }
            });
        }
    }

    public static class Risposte
    {
        /// <summary>
        /// Serialised at once, inside the state's lock.
        /// </summary>
        public static IResult Json(object valore) => Results.Content(JsonConvert.SerializeObject(valore), "application/json");

        public static IResult Testo(string testo) => Results.Text(testo, "text/plain");

        public static IResult Errore(int codice, string testo) => Results.Text(testo, "text/plain", statusCode: codice);
    }

    public static class EstensioniMappa
    {
        public static void Get(this WebApplication app, string percorso, Func<Richiesta, IResult> gestore, bool sessione = true) => Richiesta.Mappa(app, "GET", percorso, gestore, sessione);

        public static void Post(this WebApplication app, string percorso, Func<Richiesta, IResult> gestore, bool sessione = true) => Richiesta.Mappa(app, "POST", percorso, gestore, sessione);
    }
}
