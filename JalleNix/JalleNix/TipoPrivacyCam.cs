/*
 * Camera privacy setting, with zero meaning visible and Display labels matching the member names.
 */
using System.ComponentModel.DataAnnotations;

namespace JalleNix
{
  public enum TipoPrivacyCam
  {
    [Display(Name = "Visibile", Description = "Visibile")] Visibile = 0,
    [Display(Name = "Nascosto", Description = "Nascosto")] Nascosto = 1
  }
}
