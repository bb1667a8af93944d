/*
 * Priorities 1 to 4, with Critica as an alias of Urgente and no member at zero.
 */
namespace TicketEnumerazioni
{
  public enum EnumPriorita
  {
    Bassa = 1,
    Media = 2,
    Alta = 3,
    Urgente = 4,
    Critica = Urgente
  }
}
