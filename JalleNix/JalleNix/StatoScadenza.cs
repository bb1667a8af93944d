/*
 * Deadline states 0 to 6, with Regolare at zero as the default value.
 */
namespace JalleNix
{
  public enum StatoScadenza
  {
    Regolare = 0,
    InScadenza = 1,
    Scaduta = 2,
    Eseguita = 3,
    Terminata = 4,
    InDecorrenza = 5,
    AnticipazioneInCorso = 6
  }
}
