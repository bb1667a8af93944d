/*
 * Message channels with explicit values, so Email stays 2 even though it is listed after Vocale.
 */
namespace JalleNix
{
  public enum TipoMessaggio
  {
    Sms = 1,
    Vocale = 3,
    Email = 2,
    Notifica = 4,
    ApertureSoftware = 5,
    Telegram = 6,
    TriggerComando = 7
  }
}
