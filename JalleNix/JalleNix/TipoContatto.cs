/*
 * Contact kinds: phone is 1 and email is 2, and zero has no name.
 */
namespace JalleNix
{
  public enum TipoContatto
  {
    Telefono = 1,
    Email = 2,
  }
}
