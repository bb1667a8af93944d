/*
 * QR-code actions 0 to 3, with Visualizzazione at zero as the default.
 */
namespace TicketEnumerazioni
{
  public enum TipologiaAzioneQrcodePss
  {
    Visualizzazione = 0,
    PresaInCarico = 1,
    Chiusura = 2,
    Annullamento = 3,
  }
}
