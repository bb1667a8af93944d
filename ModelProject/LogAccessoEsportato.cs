/*
 * Holds one access log entry: a 64-bit ID, two separate integer codes (IdTipo and Tipo), a
 * username, an address, a machine name, a registration time and a browser string. The
 * parameterless constructor leaves every property at its default. The full constructor copies each
 * argument into the matching property without checks.
 */
using System;

namespace ModelProject
{
    public class LogAccessoEsportato
    {
        public LogAccessoEsportato()
        {

        }

        /// <summary>
        /// Arguments map one to one, in order: iD to ID, idTipo to IdTipo and so on through tipo to
        /// Tipo.
        /// </summary>
        public LogAccessoEsportato(Int64 iD, int idTipo, String username, String indirizzo, String nomeMacchina, DateTime dataRegistrazione, string browser, int tipo)
        {
            this.ID = iD;
            this.IdTipo = idTipo;
            this.Username = username;
            this.Indirizzo = indirizzo;
            this.NomeMacchina = nomeMacchina;
            this.DataRegistrazione = dataRegistrazione;
            this.Browser = browser;
            this.Tipo = tipo;
        }

        public Int64 ID { get; set; }

        public int IdTipo { get; set; }

        public String Username { get; set; }

        public String Indirizzo { get; set; }

        public String NomeMacchina { get; set; }

        public DateTime DataRegistrazione { get; set; }

        public String Browser { get; set; }

        public int Tipo { get; set; }
    }
}
