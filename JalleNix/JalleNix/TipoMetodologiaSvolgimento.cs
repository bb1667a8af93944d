/*
 * Ways a job is carried out, each with a Display label. Imposta is an alias of Sconosciuto at zero
 * but has no Display attribute of its own.
 */
using System.ComponentModel.DataAnnotations;

namespace JalleNix
{
  public enum TipoMetodologiaSvolgimento
  {
    [Display(Description = "Sconosciuto", Name = "Sconosciuto")] Sconosciuto = 0,
    [Display(Description = "Sul posto", Name = "Sul posto")] SulPosto = 1,
    [Display(Description = "In laboratorio", Name = "In laboratorio")] InLaboratorio = 2,
    [Display(Description = "Teleassistenza", Name = "Teleassistenza")] Teleassistenza = 3,
    Imposta = Sconosciuto
  }
}
