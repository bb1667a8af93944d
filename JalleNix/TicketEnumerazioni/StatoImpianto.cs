/*
 * Installation states 0 to 3, with Regolare at zero as the default.
 */
namespace TicketEnumerazioni
{
  public enum StatoImpianto
  {
    Regolare = 0,
    NotAlive = 1,
    Congelata = 2,
    InTest = 3,
  }
}
