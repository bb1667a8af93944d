/*
 * Groups distance modes into sets and converts between base modes and their operator-seat
 * variants. The set properties feed the Is predicates through Contains. ToValoreReale turns a base
 * choice into its variant when the operator has a seat. ToValoreCompila splits a variant back into
 * the base choice plus a flag, so the two converters are inverses for the three modes that have
 * variants.
 */
using System;
using System.Linq;

namespace TicketEnumerazioni
{
  public static class EnumCalcolaDistanzaHelper
  {
    /// <summary>
    /// Each of these properties builds a new array on every access, so callers may change the
    /// result without affecting others, at the cost of one allocation per call.
    /// </summary>
    public static CalcolaDistanza[] CalcoliDaSede => new CalcolaDistanza[]
    {
      CalcolaDistanza.DaSede,
      CalcolaDistanza.DaSedePiuRitorno,
      CalcolaDistanza.DaSedeOperatore,
      CalcolaDistanza.DaSedePiuRitorno,
      CalcolaDistanza.DaSedeOperatorePiuRitorno
    };

    public static CalcolaDistanza[] CalcoliDaUltimoIntervento => new CalcolaDistanza[]
    {
      CalcolaDistanza.UltimoIntervento,
      CalcolaDistanza.UltimoInterventoPiuRitorno,
      CalcolaDistanza.UltimoInterventoPiuRitornoSedeOperatore
    };

    public static CalcolaDistanza[] CalcoliConRitorno => new CalcolaDistanza[]
    {
      CalcolaDistanza.UltimoInterventoPiuRitorno,
      CalcolaDistanza.UltimoInterventoPiuRitornoSedeOperatore,
      CalcolaDistanza.DaSedePiuRitorno,
      CalcolaDistanza.DaSedeOperatorePiuRitorno

    };

    /// <summary>
    /// Both selectable lists contain base modes only and never the 100-range variants.
    /// </summary>
    public static CalcolaDistanza[] ListaSelezionabiliInRelazione => new CalcolaDistanza[]
    {
      CalcolaDistanza.DaSede,
      CalcolaDistanza.DaSedePiuRitorno,
      CalcolaDistanza.UltimoIntervento,
      CalcolaDistanza.UltimoInterventoPiuRitorno
    };

    public static CalcolaDistanza[] ListaSelezionabiliRelazioneOperatoreIntervento => new CalcolaDistanza[]
    {
      CalcolaDistanza.NonCalcolare,
      CalcolaDistanza.DaSede,
      CalcolaDistanza.DaSedePiuRitorno,
      CalcolaDistanza.UltimoIntervento,
      CalcolaDistanza.UltimoInterventoPiuRitorno
    };

    public static bool IsDaSede(this CalcolaDistanza calcola)
    {
      return CalcoliDaSede.Contains(calcola);
    }

    /// <summary>
    /// The three modes listed are exactly the ones ToValoreReale can remap to an operator-seat
    /// variant.
    /// </summary>
    public static bool IgnoraSedeOperatore(this CalcolaDistanza calcola)
    {
      return new CalcolaDistanza[] { CalcolaDistanza.DaSede, CalcolaDistanza.DaSedePiuRitorno, CalcolaDistanza.UltimoInterventoPiuRitorno }.Contains(calcola);
    }

    public static bool IsDaUltimoIntervento(this CalcolaDistanza calcola)
    {
      return CalcoliDaUltimoIntervento.Contains(calcola);
    }

    public static bool IsDaCalcolareRitorno(this CalcolaDistanza calcola)
    {
      return CalcoliConRitorno.Contains(calcola);
    }

    /// <summary>
    /// Example: DaSede with operatoreConSede true and ignoraSedeOperatore false gives
    /// DaSedeOperatore. If either flag is against it, DaSede comes back unchanged. All other modes
    /// pass through, including variants already in the 100 range.
    /// </summary>
    public static CalcolaDistanza ToValoreReale(this CalcolaDistanza calcola, bool operatoreConSede, bool ignoraSedeOperatore)
    {
      switch (calcola)
      {
        case CalcolaDistanza.DaSede:
          return operatoreConSede && !ignoraSedeOperatore ? CalcolaDistanza.DaSedeOperatore : CalcolaDistanza.DaSede;

        case CalcolaDistanza.DaSedePiuRitorno:
          return operatoreConSede && !ignoraSedeOperatore ? CalcolaDistanza.DaSedeOperatorePiuRitorno : CalcolaDistanza.DaSedePiuRitorno;

        case CalcolaDistanza.UltimoInterventoPiuRitorno:
          return operatoreConSede && !ignoraSedeOperatore ? CalcolaDistanza.UltimoInterventoPiuRitornoSedeOperatore : CalcolaDistanza.UltimoInterventoPiuRitorno;

        default:
          return calcola;
      }
    }

    /// <summary>
    /// Example: DaSedeOperatorePiuRitorno gives (DaSedePiuRitorno, true), which ToValoreReale(true,
    /// false) maps back. Base and other modes return unchanged with false.
    /// </summary>
    public static (CalcolaDistanza calcola, bool conSedeOperatore) ToValoreCompila(this CalcolaDistanza calcola)
    {
      switch (calcola)
      {
        case CalcolaDistanza.DaSedeOperatore:
          return (CalcolaDistanza.DaSede, true);

        case CalcolaDistanza.UltimoInterventoPiuRitornoSedeOperatore:
          return (CalcolaDistanza.UltimoInterventoPiuRitorno, true);

        case CalcolaDistanza.DaSedeOperatorePiuRitorno:
          return (CalcolaDistanza.DaSedePiuRitorno, true);

        default:
          return (calcola, false);
      }
    }
  }
}
