// Stand-in for the web server's database: the state the server holds, loaded from data.json in
// the model's own shapes (Newtonsoft default: PascalCase, enums as ints) and changed by the calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CrittografiaMobileStandardProject;
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using ModelProject.Bidirezionalita;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TicketEnumerazioni;

namespace Server
{
    public class StatoServer
    {
        /// <summary>
        /// Key string the app encrypts the password with (MobileDAL OnlineDataProvider).
        /// </summary>
        public const string ChiaveApp = "<chiave-crittografia>";

        public static readonly JsonSerializerSettings Impostazioni = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        /// <summary>
        /// Every call reads and changes the state under this lock.
        /// </summary>
        [JsonIgnore]
        public readonly object Blocco = new object();

        #region Dati

        /// <summary>
        /// Day the dates of data.json are written for: at load every date moves by the days from
        /// it to today, so events, plans and leaves stay current.
        /// </summary>
        public DateTime? DataRiferimento { get; set; }
        public DatiAzienda DatiAzienda { get; set; }
        public ParametriApp ParametriApp { get; set; }
        /// <summary>
        /// Company seat, where distances start when the operator has no seat of his own.
        /// </summary>
        public InfoLocalizzazione Sede { get; set; }
        public List<UtenteServer> Utenti { get; set; } = new List<UtenteServer>();
        public List<ClienteServer> Clienti { get; set; } = new List<ClienteServer>();
        public List<CentraleServer> Centrali { get; set; } = new List<CentraleServer>();
        public List<StoricoEventoEsportato> Eventi { get; set; } = new List<StoricoEventoEsportato>();
        public List<ChiusuraAllarme> AllarmiChiusi { get; set; } = new List<ChiusuraAllarme>();
        public List<InterventoServer> Interventi { get; set; } = new List<InterventoServer>();
        public List<TicketEsportato> Ticket { get; set; } = new List<TicketEsportato>();
        public List<TipoTicketEsportato> TipiTicket { get; set; } = new List<TipoTicketEsportato>();
        public List<PermessoOperatoreEsportato> Permessi { get; set; } = new List<PermessoOperatoreEsportato>();
        public List<VeicoloEsportato> Veicoli { get; set; } = new List<VeicoloEsportato>();
        public List<ArticoloEsportato> Articoli { get; set; } = new List<ArticoloEsportato>();
        public List<ManutenzioneEsportata> Manutenzioni { get; set; } = new List<ManutenzioneEsportata>();
        public List<TipologiaCausaleInterventoEsportata> TipologieCausale { get; set; } = new List<TipologiaCausaleInterventoEsportata>();
        public List<TipoInterventoEsportato> TipiIntervento { get; set; } = new List<TipoInterventoEsportato>();
        public List<TipoPerifericaComunicazioneEsportata> TipiPeriferica { get; set; } = new List<TipoPerifericaComunicazioneEsportata>();
        public List<ModelloCentraleEsportato> ModelliCentrali { get; set; } = new List<ModelloCentraleEsportato>();

        #endregion

        #region Ricevuti dall'app

        public List<InformazioniPassaggioPattuglia> Passaggi { get; set; } = new List<InformazioniPassaggioPattuglia>();
        public List<TelefonoServer> Telefoni { get; set; } = new List<TelefonoServer>();
        public List<DiLaTuaEsportata> Feedback { get; set; } = new List<DiLaTuaEsportata>();
        public List<Guid> TicketLetti { get; set; } = new List<Guid>();
        public Dictionary<Guid, List<AllegatoTicketEsportato>> AllegatiTicket { get; set; } = new Dictionary<Guid, List<AllegatoTicketEsportato>>();
        public List<TokenServer> Token { get; set; } = new List<TokenServer>();

        /// <summary>
        /// Username of the session opened last (api/login or GetEsitoLogin): the calls without
        /// credentials act for it.
        /// </summary>
        public string UsernameSessione { get; set; }
        public TimeSpan DurataToken { get; set; } = TimeSpan.FromMinutes(60);

        #endregion

        public static StatoServer Carica(string percorso)
        {
            JObject radice = JObject.Parse(File.ReadAllText(percorso));
            var riferimento = (DateTime?)radice["DataRiferimento"];
            if (riferimento != null)
            {
                int giorni = (DateTime.Today - riferimento.Value.Date).Days;
                foreach (JValue valore in radice.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.Date).ToList())
                    valore.Value = ((DateTime)valore.Value).AddDays(giorni);
            }
            return radice.ToObject<StatoServer>(JsonSerializer.Create(Impostazioni));
        }

        #region Utenti e sessione

        public UtenteServer UtenteSessione => Utente(UsernameSessione);

        public UtenteServer Utente(string username) => Utenti.FirstOrDefault(u => string.Equals(u.Utente.Username, username, StringComparison.OrdinalIgnoreCase));

        public UtenteServer Operatore(Guid? idOperatore) => Utenti.FirstOrDefault(u => u.Utente.IdOperatore != null && u.Utente.IdOperatore == idOperatore);

        public TokenServer NuovoToken(UtenteServer utente)
        {
            var token = new TokenServer
            {
                AccessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
                RefreshToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
                Username = utente.Utente.Username,
                Scadenza = DateTime.Now + DurataToken
            };
            Token.Add(token);
            UsernameSessione = token.Username;
            return token;
        }

        public UtenteServer UtenteDaToken(string accessToken)
        {
            var token = Token.FirstOrDefault(t => t.AccessToken == accessToken && t.Scadenza > DateTime.Now);
            return token == null ? null : Utente(token.Username);
        }

        #endregion

        #region Crittografia

        /// <summary>
        /// Base64(AES(testo, chiave)) with the project's own AES class, as the app computes it.
        /// </summary>
        public static string Cifra(string testo, string chiave) => Convert.ToBase64String(new CrittografiaMobileStandard().EseguiCrittografiaAes(testo, chiave));

        /// <summary>
        /// The key the app derives from the password: Uri.EscapeDataString(Base64(AES(password))).
        /// </summary>
        public static string ChiaveWeb(UtenteServer utente) => Uri.EscapeDataString(Cifra(utente.Password, ChiaveApp));

        /// <summary>
        /// Reverse of CrittografiaMobileStandard: AES-256-CBC-PKCS7, key SHA-256 of the key
        /// string, IV the first 16 bytes of its MD5.
        /// </summary>
        public static string Decifra(string base64, string chiave)
        {
            byte[] chiaveBytes = Encoding.UTF8.GetBytes(chiave);
            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(chiaveBytes);
                byte[] iv = MD5.HashData(chiaveBytes).Take(16).ToArray();
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(base64), iv, PaddingMode.PKCS7));
            }
        }

        #endregion

        #region Centrali

        /// <summary>
        /// Operators see every panel, the other users those of their client.
        /// </summary>
        public IEnumerable<CentraleServer> CentraliDi(UtenteServer utente) =>
            utente.Utente.IsOperatore ? Centrali : Centrali.Where(c => c.Centrale.IdCliente != null && c.Centrale.IdCliente == utente.Utente.IdCliente);

        public CentraleServer CentraleDi(UtenteServer utente, Guid? idCentrale) => CentraliDi(utente).FirstOrDefault(c => c.Centrale.IdCentrale == idCentrale);

        public ClienteServer Cliente(Guid? idCliente) => Clienti.FirstOrDefault(c => c.Cliente.Id == idCliente);

        public void AggiungiEvento(CentraleServer centrale, string nome, string messaggio, TipoAllarmeEvento tipo, string tipoEvento, string colore)
        {
            DateTime adesso = DateTime.Now;
            Eventi.Add(new StoricoEventoEsportato
            {
                IdStoricoEvento = Guid.NewGuid(),
                // Whole seconds, as the app sends dates back ("G" format).
                Data = adesso.AddTicks(-(adesso.Ticks % TimeSpan.TicksPerSecond)),
                NomeEvento = nome,
                Messaggio = messaggio,
                EnumEvento = (int)tipo,
                TipoEvento = tipoEvento,
                Colore = colore,
                IdCentrale = centrale.Centrale.IdCentrale,
                IdCliente = centrale.Centrale.IdCliente,
                IdNumericoCentrale = centrale.Centrale.IdNumerico,
                DescrizioneCentrale = centrale.Centrale.Nome
            });
        }

        #endregion

        #region Interventi

        public static bool IsChiuso(InterventoEsportato intervento) =>
            StatoInterventoHelper.IsChiuso(intervento.StatoIntervento) || intervento.StatoIntervento == StatoIntervento.ChiusoDaTecnico;

        /// <summary>
        /// Fills the fields that depend on who asks before the intervention is sent.
        /// </summary>
        public static InterventoEsportato Prepara(InterventoServer intervento, UtenteServer utente)
        {
            var i = intervento.Intervento;
            i.OperatoriIntervento = i.OperatoriIntervento ?? new List<OperatoreInterventoEsportato>();
            i.NumeroTecniciAttuali = i.OperatoriIntervento.Count;
            i.IsPartecipante = utente.Utente.IdOperatore != null && i.IdOperatoreAssegnato != utente.Utente.IdOperatore
                && i.OperatoriIntervento.Any(o => o.IdOperatore == utente.Utente.IdOperatore);
            return i;
        }

        public IEnumerable<InterventoServer> InterventiDi(UtenteServer utente) =>
            utente.Utente.IsOperatore ? Interventi : Interventi.Where(i => i.Intervento.IdCliente != null && i.Intervento.IdCliente == utente.Utente.IdCliente);

        public static void AggiungiAggiornamento(InterventoServer intervento, UtenteServer utente, string messaggio, int stato)
        {
            intervento.Intervento.UltimoAggiornamento = DateTime.Now;
            intervento.Aggiornamenti.Add(new AggiornamentoInterventoEsportato(Guid.NewGuid(), utente.Utente.IdOperatore, utente.Utente.NomeCognome, messaggio, DateTime.Now, stato));
        }

        #endregion

        /// <summary>
        /// Great-circle distance in km (haversine).
        /// </summary>
        public static double Distanza(double latitudine1, double longitudine1, double latitudine2, double longitudine2)
        {
            double radianti = Math.PI / 180;
            double dLat = (latitudine2 - latitudine1) * radianti;
            double dLon = (longitudine2 - longitudine1) * radianti;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(latitudine1 * radianti) * Math.Cos(latitudine2 * radianti) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(a));
        }

        public static T Copia<T>(T valore) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(valore), Impostazioni);
    }

    public class UtenteServer
    {
        public string Password { get; set; }
        public UtenteEsportato Utente { get; set; }
        /// <summary>
        /// Last position the app stored (ArchiviaLocalizzazione).
        /// </summary>
        public InfoLocalizzazione Posizione { get; set; }
        /// <summary>
        /// The operator's own seat, used when Utente.HaSedeLocalizzata.
        /// </summary>
        public InfoLocalizzazione Sede { get; set; }
        public bool MessaggioAccessoLetto { get; set; }
    }

    public class ClienteServer
    {
        public ClienteEsportato Cliente { get; set; }
        public List<ContattoEsportato> Contatti { get; set; } = new List<ContattoEsportato>();
    }

    public class CentraleServer
    {
        public CentraleEsportata Centrale { get; set; }
        public List<GruppoSensoriEsportato> Gruppi { get; set; } = new List<GruppoSensoriEsportato>();
        public List<UscitaEsportata> Uscite { get; set; } = new List<UscitaEsportata>();
        public List<UtenteCentraleEsportato> Utenti { get; set; } = new List<UtenteCentraleEsportato>();
        public List<CodiceComandi> CodiciComandi { get; set; } = new List<CodiceComandi>();
        public List<ContattoEsportato> Contatti { get; set; } = new List<ContattoEsportato>();
        public List<TelecameraEsportata> Telecamere { get; set; } = new List<TelecameraEsportata>();
        public List<string> Attrezzatura { get; set; } = new List<string>();
        public List<ScadenzaCentraleEsportata> Scadenze { get; set; } = new List<ScadenzaCentraleEsportata>();
        public List<Comando> Comandi { get; set; } = new List<Comando>();
        /// <summary>
        /// Settings of the communication peripheral, as the app last sent them.
        /// </summary>
        public CreazioneCentrale Periferica { get; set; }
    }

    public class CodiceComandi
    {
        public UtenteComandiEsportato Utente { get; set; }
        public string Codice { get; set; }
    }

    public class InterventoServer
    {
        public InterventoEsportato Intervento { get; set; }
        public List<AggiornamentoInterventoEsportato> Aggiornamenti { get; set; } = new List<AggiornamentoInterventoEsportato>();
        public RelazioneSerializzabile Relazione { get; set; }
    }

    public class TelefonoServer
    {
        public InformazioniTelefonoEsportate Informazioni { get; set; }
        public bool Loggato { get; set; }
        public bool NotificheAbilitate { get; set; }
    }

    public class TokenServer
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string Username { get; set; }
        public DateTime Scadenza { get; set; }
    }
}
