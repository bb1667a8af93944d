/*
 * Input/output device kinds 0 to 3, with Sensore as the zero default.
 */
namespace JalleNix
{
  public enum TipoDispositivoIo
  {
    Sensore = 0,
    Telecamera = 1,
    Modulo = 2,
    Porta = 3,
  }
}
