/*
 * QR-code target kinds. Passaggio is an alias of PassaggioCentrale at 11, and the values 6 to 10
 * are unused.
 */
namespace TicketEnumerazioni
{
  public enum TipologieQrcodePss
  {
    Nessuno = 0,
    Centrale = 1,
    Cliente = 2,
    Intervento = 3,
    Operatore = 4,
    Azione = 5,
    PassaggioCentrale = 11,
    Passaggio = PassaggioCentrale,
    Ticket = 12
  }
}
