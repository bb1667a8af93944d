/*
 * Edit request for an existing intervention carrying new title, description, type, priority, phone
 * and visibility, plus origin and operator coordinates.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class ModificaIntervento
    {
        public Guid IdIntervento { get; set; }
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public int? TipoIntervento { get; set; }
        public TicketEnumerazioni.EnumPriorita Priorita { get; set; }
        public string Telefono { get; set; }
        public TicketEnumerazioni.EnumVisibilita Visibilita { get; set; }
        /// <summary>
        /// A plain nullable int here, not the OrigineTicket enum that most sibling requests use.
        /// </summary>
        public int? Origine { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
    }
}
