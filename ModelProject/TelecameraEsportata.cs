/*
 * Holds one camera's id, name, IP, state, last state update, credentials, stream and web URLs and
 * an integer type; ToString returns Nome.
 */
using System;

namespace ModelProject
{
    public class TelecameraEsportata
    {
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Ip { get; set; }
        public string Stato { get; set; }
        public DateTime? UltimoAggiornamentoStato { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string UrlRstp { get; set; }
        public string UrlWeb { get; set; }
        public int Tipo { get; set; }

        public override string ToString()
        {
            return Nome;
        }
    }
}
