/*
 * Marks an intervention as waiting for material: the intervention id, the awaited articles, a
 * comment, origin and optional operator coordinates.
 */
using System;
using System.Collections.Generic;

namespace ModelProject.Bidirezionalita
{
    public class SetAttesaMaterialeIntervento
    {
        public Guid IdIntervento { get; set; }
        public List<ArticoloSerializzabile> Articoli { get; set; }
        public string Commento { get; set; }
        public TicketEnumerazioni.OrigineTicket Origine { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
    }
}
