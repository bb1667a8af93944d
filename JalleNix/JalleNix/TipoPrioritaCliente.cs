/*
 * Customer priority, with Normale at zero and therefore the default.
 */
namespace JalleNix
{
  public enum TipoPrioritaCliente
  {
    Normale = 0,
    Prioritario = 1,
  }
}
