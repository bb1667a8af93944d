/*
 * Decides which job states count as closed. IsChiuso checks membership in the enum array
 * StatiChiusuraEnum, and the int array StatiChiusura is not read by it.
 */
using System;
using System.Linq;

namespace TicketEnumerazioni
{
  public static class StatoInterventoHelper
  {
    public static int[] StatiChiusura = new int[] { 7, 8, 12, 13, 14 };
    public static StatoIntervento[] StatiChiusuraEnum = new StatoIntervento[] { StatoIntervento.Chiuso, StatoIntervento.ChiusoContabile, StatoIntervento.AperturaContabile, StatoIntervento.GestioneContabile, StatoIntervento.ChiusoNoContabile };

    public static bool IsChiuso(this StatoIntervento stato)
    {
      return StatiChiusuraEnum.Contains(stato);
    }
  }
}
