/*
 * Visibility scope, either company only (1) or everyone (2), with no member at zero.
 */
namespace TicketEnumerazioni
{
  public enum EnumVisibilita
  {
    Azienda = 1,
    Tutti = 2
  }
}
