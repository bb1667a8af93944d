/*
 * One patrol pass: operator id and name, panel id, pass time, and coordinates that stay null when
 * absent.
 */
using System;

namespace ModelProject
{
    public class InformazioniPassaggioPattuglia
    {
        public Guid IdOperatore { get; set; }
        public Guid IdCentrale { get; set; }
        public DateTime DataPassaggio { get; set; }
        public string NomeOperatore { get; set; }
        public double? Latitudine { get; set; }
        public double? Longitudine { get; set; }
    }
}
