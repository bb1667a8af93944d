/*
 * Alarm-handling operations 0 to 10. Apertura to Chiusura have the same numbers, 0 to 3, as the
 * four states of StatoGestioneAllarme.
 */
namespace JalleNix
{
  public enum TipoOperazioneGestioneAllarme
  {
    Apertura = 0,
    Gestione = 1,
    Sospensione = 2,
    Chiusura = 3,
    Visualizzazione = 4,
    VisualizzazioneEstesa = 5,
    InvioPattuglia = 6,
    ChiamataCliente = 7,
    Nota = 8,
    ArrivoPattuglia = 9,
    Ripristino = 10,
  }
}
