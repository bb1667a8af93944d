/*
 * Location accuracy sources. CalcoloFallito is negative, so it sorts below Nessuna when values are
 * compared.
 */
namespace JalleNix
{
  public enum TipoPrecisioneLocalizzazione
  {
    Nessuna = 0,
    Manuale = 1,
    Automatica = 2,
    AutomaticaDaCitta = 3,
    ComunicataDaDispositivo = 4,
    CalcoloFallito = -1,
    AutomaticaCondizionale = 5
  }
}
