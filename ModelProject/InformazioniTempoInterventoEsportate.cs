/*
 * Holds an optional MinutiIntervento total plus a TempiTecnici list in which each entry pairs an
 * IdOperatore Guid with its own non-nullable minutes count.
 */
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class InformazioniTempoInterventoEsportate
    {
        public int? MinutiIntervento { get; set; }
        public List<InformazioniTempoInterventoTecnicoEsportate> TempiTecnici { get; set; }
    }

    public class InformazioniTempoInterventoTecnicoEsportate
    {
        public Guid IdOperatore { get; set; }
        public int MinutiIntervento { get; set; }
    }
}
