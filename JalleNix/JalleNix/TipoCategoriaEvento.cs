/*
 * Event categories in which Standard, though listed last, holds zero and is the default.
 */
namespace JalleNix
{
  public enum TipoCategoriaEvento
  {
    Allarme = 1,
    Ripristino = 2,
    Inserito = 3,
    Disinserito = 4,
    Standard = 0
  }
}
