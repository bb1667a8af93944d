/*
 * Distance request for one intervention: an optional end-of-work date and a list of per-operator
 * settings giving operator, kilometre mode, whether to ignore the operator's base and an optional
 * method code.
 */
using System;
using System.Collections.Generic;

namespace ModelProject.Bidirezionalita
{
    public class ParametriRichiestaDistanzaIntervento
    {
        public Guid IdIntervento { get; set; }
        public DateTime? DataFineLavori { get; set; }
        public List<ParametriOperatoreRichiestaDistanzaIntervento> ParametriOperatori { get; set; }

    }
    public class ParametriOperatoreRichiestaDistanzaIntervento
    {
        public Guid IdOperatore { get; set; }
        public TicketEnumerazioni.CalcolaDistanza TipoCalcoloKm { get; set; }
        public bool IgnoraSedeOperatore { get; set; }
        public int? TipoMetodologiaSvolgimento { get; set; }
    }
}
