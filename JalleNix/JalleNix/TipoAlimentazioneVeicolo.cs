/*
 * Vehicle fuel types 1 to 9 plus Altro at 100. No member has the value zero, so the default value
 * is unnamed.
 */
namespace JalleNix
{
  public enum TipoAlimentazioneVeicolo
  {
    Benzina = 1,
    Diesel = 2,
    Elettrica = 3,
    EletticaBenzina = 4,
    ElettricaDiesel = 5,
    Etanolo = 6,
    Gpl = 7,
    Idrogeno = 8,
    Metano = 9,
    Altro = 100
  }
}
