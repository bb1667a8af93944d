/*
 * Operator leave types, with Sconosciuto at zero as the default.
 */
namespace JalleNix
{
  public enum TipoPermessoOperatore
  {
    Sconosciuto = 0,
    Permesso = 1,
    Ferie = 2,
    VisitaMedica = 3,
    Corso = 4,
    Generico = 5
  }
}
