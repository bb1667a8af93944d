/*
 * Request data for one intervention that can assign a technician and set a planned date, each
 * paired with its own boolean flag, plus a comment, origin and optional operator coordinates.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class AssegnaPianificaIntervento
    {
        public Guid IdIntervento { get; set; }
        public bool AssegnaTecnico { get; set; }
        public Guid? IdOperatoreAssegnato { get; set; }
        public bool Pianifica { get; set; }
        public DateTime? DataPianificata { get; set; }
        public string Commento { get; set; }
        public TicketEnumerazioni.OrigineTicket Origine { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
    }
}
