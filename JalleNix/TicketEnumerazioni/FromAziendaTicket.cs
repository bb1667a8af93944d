/*
 * A yes/no flag as an enum, with No at zero as the default.
 */
namespace TicketEnumerazioni
{
  public enum FromAziendaTicket
  {
    No = 0,
    Si = 1
  }
}
