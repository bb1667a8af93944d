/*
 * Creation request for an intervention: optional client, IdCentrale and ticket links, address
 * fields, priority, phone, visibility, type, an optional assigned technician and planned date, and
 * origin with optional operator coordinates.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class NuovoIntervento
    {
        public Guid? IdCliente { get; set; }
        public Guid? IdCentrale { get; set; }
        public Guid? IdTicket { get; set; }
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public string Indirizzo { get; set; }
        public string Citta { get; set; }
        public string Cap { get; set; }
        public string Provincia { get; set; }
        public TicketEnumerazioni.EnumPriorita Priorita { get; set; }
        public string Telefono { get; set; }
        public TicketEnumerazioni.EnumVisibilita Visibilita { get; set; }
        /// <summary>
        /// Required int here, while ModificaIntervento keeps TipoIntervento nullable.
        /// </summary>
        public int TipoIntervento { get; set; }
        public Guid? TecnicoAssegnato { get; set; }
        public DateTime? DataPianificata { get; set; }
        public TicketEnumerazioni.OrigineTicket Origine { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
    }
}
