/*
 * Article kind, either goods at zero (the default) or service.
 */
namespace TicketEnumerazioni
{
  public enum TipoArticolo
  {
    Merce = 0,
    Servizio = 1,
  }
}
