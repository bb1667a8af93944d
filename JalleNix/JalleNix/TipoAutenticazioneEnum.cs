/*
 * Authentication modes. Standard is zero and therefore the default, even though it is listed after
 * NoAuth.
 */
namespace JalleNix
{
  public enum TipoAutenticazioneEnum
  {
    NoAuth = 1,
    Standard = 0
  }
}
