/*
 * Request to remove the technician assigned to an intervention, with comment, origin and
 * coordinates.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class RimuoviAssegnazioneTecnicoIntervento
    {
        public Guid IdIntervento { get; set; }
        public string Commento { get; set; }
        /// <summary>
        /// Explicitly false, matching the bool default; callers must set it to ask for planning
        /// removal too.
        /// </summary>
        public bool RimuoviAnchePianifica { get; set; } = false;
        public TicketEnumerazioni.OrigineTicket Origine { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
    }
}
