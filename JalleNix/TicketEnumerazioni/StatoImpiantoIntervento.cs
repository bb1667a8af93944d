/*
 * Installation condition after a job, with a Display label on each base value. Imposta is an alias
 * of NonImpostato at zero but carries no attribute of its own.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  public enum StatoImpiantoIntervento
  {
    [Display(Description = "Non impostato", Name = "Non impostato")] NonImpostato = 0,
    [Display(Description = "Funzionante", Name = "Funzionante")] Funzionante = 1,
    [Display(Description = "Provvisorio", Name = "Provvisorio")] Provvisorio = 2,
    [Display(Description = "Asportato", Name = "Asportato")] Asportato = 3,
    Imposta = NonImpostato
  }
}
