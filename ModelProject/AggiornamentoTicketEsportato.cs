/*
 * Data for one ticket update: id, message, integer state, a FromAzienda flag, update time,
 * operator name and a name.
 */
using System;

namespace ModelProject
{
    public class AggiornamentoTicketEsportato
    {
        public Guid IdAggiornamento { get; set; }
        public string Messaggio { get; set; }
        public int Stato { get; set; }
        public bool FromAzienda { get; set; }
        public DateTime DataAggiornamento { get; set; }
        public string NomeOperatore { get; set; }
        public string Nome { get; set; }
    }
}
