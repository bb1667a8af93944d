/*
 * Push notification kinds 1 to 7, with Collega as an alias of PianificaOperatore and Sconosciuto
 * at 100.
 */
namespace JalleNix
{
  public enum TipoNotificaPush
  {
    Evento = 1,
    Centrale = 2,
    Ticket = 3,
    Intervento = 4,
    PermessoOperatore = 5,
    PianificaOperatore = 6,
    Collega = PianificaOperatore,
    Perimetrale = 7,
    Sconosciuto = 100
  }
}
