/*
 * A dated message with the sender's user and server names and device details: integer OS version,
 * device id, specific OS version, model, SKU and Manufactu.
 */
using System;

namespace ModelProject
{
    public class DiLaTuaEsportata
    {
        public DateTime DataSegnalazione { get; set; }
        public string Messaggio { get; set; }
        public string NomeUtente { get; set; }
        public string Username { get; set; }
        public string Server { get; set; }
        public int OsVersion { get; set; }
        public string IdDevice { get; set; }
        public string VersioneSpecificaOS { get; set; }
        public string ModelloDevice { get; set; }
        public string SKU { get; set; }
        public string Manufactu { get; set; }
    }
}
