/*
 * Working mode that defaults to NonSpecificata at zero, the only member with a Display label.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  public enum Modalita
  {
    [Display(Description = "Non specificata", Name = "Non specificata")] NonSpecificata = 0,
    Ufficio = 1
  }
}
