/*
 * Payment status with Sconosciuto at zero, so a default-initialised value reads as unknown.
 */
namespace JalleNix
{
  public enum StatoPagamento
  {
    Sconosciuto = 0,
    Regolare = 1,
    NonRegolare = 2,
  }
}
