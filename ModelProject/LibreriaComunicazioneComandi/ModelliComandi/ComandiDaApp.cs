/*
 * Request and result payloads for panel commands sent from the app: adding a note, changing a user
 * code, asking for colleague distances, closing an alarm, creating a panel, reporting location,
 * running or listing commands and testing communication. Every class is plain get/set data with an
 * implicit public parameterless constructor, which both Newtonsoft.Json and XmlSerializer can use.
 * Serializzazione adds ToSerializzato, an extension method that turns such an object into an XML
 * string. TrasmissioneGenerica is the envelope: username, IP address, key, numeric command type
 * and the inner payload as raw bytes.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using JalleNix;
using TicketEnumerazioni;
using System.Xml.Serialization;

namespace LibreriaComunicazioneComandi.ModelliComandi
{
    public class AggiuntaNotaCentrale
    {
        public Guid IdCentrale { get; set; }
        public string Note { get; set; }
    }

    public class CambioCodiceUtente
    {
        public Guid IdCentrale { get; set; }
        public string CodiceVecchio { get; set; }
        public string CodiceNuovo { get; set; }
        public Guid IdUtenteComandi { get; set; }
        public string Nome { get; set; }
    }

    public class RichiestaDistanzaColleghi
    {
        public string Username { get; set; }
    }

    /// <summary>
    /// Alarm closure request; ConRiserva is a byte rather than a bool, so it can carry any value
    /// from 0 to 255.
    /// </summary>
    public class ChiusuraAllarme
    {
        public Guid IdEvento { get; set; }
        public string Commento { get; set; }
        public byte ConRiserva { get; set; }
        public Guid IdCentrale { get; set; }
    }
    /// <summary>
    /// Panel creation request. IdCentrale is a string here rather than a Guid as in the other
    /// requests, and the nullable ids stay null unless set.
    /// </summary>
    public class CreazioneCentrale
    {
        /// <summary>
        /// Codice enum di TipoRichiestaCreazioneCentrale
        /// </summary>
        public int TipoRichiesta { get; set; }
        public string IdCentrale { get; set; }
        public string NomeCentrale { get; set; }
        public string Indirizzo { get; set; }
        public string Civico { get; set; }
        public string Citta { get; set; }
        /// <summary>
        /// E' la location
        /// </summary>
        public string Localita { get; set; }
        public string Cap { get; set; }
        /// <summary>
        /// E' la sigla
        /// </summary>
        public string Provincia { get; set; }
        public string Nazione { get; set; }
        public string CodiceInstallatore { get; set; }
        public bool MettiInTest { get; set; }
        public bool IdPersonalizzato { get; set; }
        public bool CodiceInstallatoreSpecifico { get; set; }
        public bool Loading { get; set; }
        public int MinutiTest { get; set; }
        public string Note { get; set; }
        public bool ImpostaNote { get; set; }
        public int? IdModello { get; set; }
        public Guid? IdCliente { get; set; }
        public string NomeCliente { get; set; }
        public int? TipoPerifericaComunicazione { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Codice { get; set; }
        public int Porta { get; set; }
        public string Imei { get; set; }
        public string Seriale { get; set; }
        public bool InterrogazioneMassiva { get; set; }
        public string IpStatico { get; set; }
        public bool IgnoraEventi { get; set; }
        public string Apn { get; set; }
        public string CentroMessaggi { get; set; }
        public string TelefonoCentrale { get; set; }
    }
    /// <summary>
    /// Position report. Latitude and longitude are plain doubles that default to 0 when omitted,
    /// while accuracy, speed and direction are nullable and stay null when absent.
    /// </summary>
    public class InfoLocalizzazione
    {
        public double Longitudine { get; set; }
        public double Latitudine { get; set; }
        public double? Precisione { get; set; }
        public double? Velocita { get; set; }
        public double? Direzione { get; set; }
        public DateTime DataRilevazione { get; set; }
        public bool LocalizzazioneAttiva { get; set; }
        public string IdentificazioneCell { get; set; }
        public bool Background { get; set; }
    }
    /// <summary>
    /// Command request; the nullable fields are optional and stay null when omitted, while Tipo
    /// defaults to 0.
    /// </summary>
    public class RichiestaComando
    {
        public int Tipo { get; set; }
        public string Parametro { get; set; }
        public bool IsOperatore { get; set; }
        public string Codice { get; set; }
        public Guid IdCentrale { get; set; }
        public string ParametroScelto { get; set; }
        public string Codice2 { get; set; }
        public int? TipoElaborazione { get; set; }
        public int? TipoRichiestaCodice { get; set; }
        public bool? TiPassoParametriGiusti { get; set; }
        public string IdentificativoTelefono { get; set; }
    }
    public class RichiestaListaComandi
    {
        public Guid IdCentrale { get; set; }
    }
    public class RichiestaTestComunicazioneCentrale
    {
        public Guid IdCentrale { get; set; }
    }
    /// <summary>
    /// Test result; Tempo is carried as text, not as a number or TimeSpan.
    /// </summary>
    public class EsitoTestComunicazioneCentrale
    {
        public string Messaggio { get; set; }
        public bool Riuscito { get; set; }
        public string Tempo { get; set; }
        public int Porta { get; set; }
        public string Indirizzo { get; set; }
    }

    public static class Serializzazione
    {
        /// <summary>
        /// The serializer is built from the compile-time type T, not the runtime type of tg. T must
        /// be public with a parameterless constructor, or XmlSerializer throws.
        /// </summary>
        public static string ToSerializzato<T>(this T tg)
        {
            // A new serializer is built on each call, but the framework caches the generated code
            // for this constructor overload after the first use of each type.
            XmlSerializer ser = new XmlSerializer(typeof(T));
            StringWriter sw = new StringWriter();
            ser.Serialize(sw, tg);
            // StringWriter reports UTF-16, so the XML declaration in the returned text says
            // encoding="utf-16".
            return sw.ToString();
        }
    }
    /// <summary>
    /// Outer envelope for one app transmission.
    /// </summary>
    public class TrasmissioneGenerica
    {
        /// <summary>
        /// Command codes. They are not consecutive (1 to 9, then 13, 19, 40 and 100), and
        /// TipoComando is a plain int, so nothing here limits it to these values.
        /// </summary>
        public const int RICHIESTADISTANZACOLLEGHI = 40;
        public const int LOCALIZZAZIONE = 1;
        public const int LISTACOMANDI = 2;
        public const int COMANDODIRECT = 13;
        public const int COMANDO = 3;
        public const int CHIUSURAALLARME = 4;
        public const int CREAZIONECENTRALE = 5;
        public const int AGGIUNGINOTA = 6;
        public const int CAMBIOCODICEUTENTE = 7;
        public const int LISTACODICEUTENTE = 8;
        public const int MODIFICAPERIFERICACOMUNICAZIONE = 9;
        public const int TESTPERIFERICACOMUNICAZIONE = 19;
        public const int TEST = 100;
        public String Username { get; set; }
        public String IndirizzoIp { get; set; }
        public String Key { get; set; }
        public int LivelloCrypto { get; set; }
        public bool IsOperatore { get; set; }
        public int TipoComando { get; set; }
        /// <summary>
        /// Inner payload as raw bytes; it is null unless set.
        /// </summary>
        public byte[] SubTrasmissione { get; set; }
    }
}
