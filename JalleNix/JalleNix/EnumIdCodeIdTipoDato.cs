/*
 * Data-type codes with explicit values 0 to 2, with Segnalazione as the zero default.
 */
namespace JalleNix
{
  public enum EnumIdCodeIdTipoDato
  {
    Segnalazione = 0,
    Ingresso = 1,
    Utente = 2,
  }
}
