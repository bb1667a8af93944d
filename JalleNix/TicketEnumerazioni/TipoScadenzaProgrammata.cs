/*
 * Scheduled deadline categories 1 to 5. Only ScadenzaBatterie has a Display label, and zero has no
 * name.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  public enum TipoScadenzaProgrammata
  {
    Generale = 1,
    Manutenzione = 2,
    Organizzativa = 3,
    Pagamenti = 4,
    [Display(Description = "Scadenza batterie", Name = "Scadenza batterie")] ScadenzaBatterie = 5
  }
}
