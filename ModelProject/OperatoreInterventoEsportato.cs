/*
 * Holds one operator's part in a record: identity, name, planned and actual times, hours and
 * minutes, a NascondiDaRelazione flag, and optional per-operator state and distance mode.
 */
using System;

namespace ModelProject
{
    public class OperatoreInterventoEsportato
    {
        public Guid IdOperatore { get; set; }
        public string Nome { get; set; }
        public bool HaSedeLocalizzata { get; set; }
        public double? OreTecnico { get; set; }
        public DateTime? DataPianificata { get; set; }
        public DateTime? DataInizio { get; set; }
        public DateTime? DataFine { get; set; }
        public int? MinutiPianificati { get; set; }
        public bool NascondiDaRelazione { get; set; }
        public TicketEnumerazioni.StatoIntervento? StatoTecnico { get; set; }
        public TicketEnumerazioni.CalcolaDistanza? CalcolaDistanza { get; set; }
    }
}
