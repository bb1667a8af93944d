/*
 * Alarm-handling states 0 to 3. Only InGestione carries a Display description, which gives it a
 * spaced label.
 */
using System.ComponentModel.DataAnnotations;

namespace JalleNix
{
  public enum StatoGestioneAllarme
  {
    Aperto = 0,
    [Display(Description = "In gestione")] InGestione = 1,
    Sospeso = 2,
    Chiuso = 3
  }
}
