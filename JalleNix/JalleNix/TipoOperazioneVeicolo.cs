/*
 * Vehicle operation kinds 1 to 7 plus Altro at 100, and zero has no name.
 */
namespace JalleNix
{
  public enum TipoOperazioneVeicolo
  {
    Creazione = 1,
    AssegnatoOperatore = 2,
    RimossoOperatore = 3,
    Bollo = 4,
    Revisione = 5,
    Tagliando = 6,
    Assicurazione = 7,
    Altro = 100
  }
}
