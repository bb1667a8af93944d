/*
 * Article age: new is 1 and old is 2, with no member at zero.
 */
namespace TicketEnumerazioni
{
  public enum VitaArticolo
  {
    Nuovo = 1,
    Vecchio = 2,
  }
}
