/*
 * Distance calculation modes. Values 0 to 3 are the base modes, 100 to 102 are their operator-seat
 * variants, and 200 and 201 belong to neither group.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  public enum CalcolaDistanza
  {
    [Display(Description = "Da sede", Name = "Da sede")] DaSede = 0,
    [Display(Description = "Da ultimo intervento", Name = "Da ultimo intervento")] UltimoIntervento = 1,
    [Display(Description = "Da ultimo intervento + ritorno", Name = "Da ultimo intervento + ritorno")] UltimoInterventoPiuRitorno = 2,
    [Display(Description = "Da sede + ritorno", Name = "Da sede + ritorno")] DaSedePiuRitorno = 3,
    /// <summary>
    /// Its Name reads the same as DaSede's, so a list that shows Name cannot tell the two apart;
    /// only Description differs.
    /// </summary>
    [Display(Description = "Da sede operatore", Name = "Da sede")] DaSedeOperatore = 100,
    [Display(Description = "Da ultimo intervento + ritorno sede operatore", Name = "Da ultimo intervento + ritorno sede operatore")] UltimoInterventoPiuRitornoSedeOperatore = 101,
    [Display(Description = "Da sede operatore + ritorno", Name = "Da sede operatore + ritorno")] DaSedeOperatorePiuRitorno = 102,
    [Display(Description = "Non calcolare", Name = "Non calcolare")] NonCalcolare = 200,
    /// <summary>
    /// Has no Display attribute and belongs to none of the helper's sets, so every Is predicate
    /// returns false for it.
    /// </summary>
    CalcoloNecessario = 201
  }
}
