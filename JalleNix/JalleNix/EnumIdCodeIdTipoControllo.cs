/*
 * Control-type codes with the fixed explicit values 0, 1 and 2, so reordering the members leaves
 * their numbers unchanged.
 */
namespace JalleNix
{
  public enum EnumIdCodeIdTipoControllo
  {
    Segnalazione = 0,
    Allarme = 1,
    Impianto = 2,
  }
}
