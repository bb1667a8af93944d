/*
 * Panel commands numbered 0 to 13, with 7 unused. The second group of names are aliases that share
 * the values of the first group.
 */
namespace JalleNix
{
  public enum TipoComandoCentrale
  {
    InserimentoTotale = 0,
    DisinserimentoTotale = 1,
    EsclusioneSensore = 2,
    InserisciGruppo = 3,
    DisinserisciGruppo = 4,
    Scenario = 5,
    InclusioneSensore = 6,
    InserimentoParzialeGruppo = 8,
    InserimentoIstantaneoGruppo = 9,
    Polling = 10,
    AttivazioneUscita = 11,
    DisattivazioneUscita = 12,
    /// <summary>
    /// An alias compares equal to its target, so a switch cannot have case labels for both
    /// InseritoTotale and InserimentoTotale.
    /// </summary>
    InseritoTotale = InserimentoTotale,
    DisinseritoTotale = DisinserimentoTotale,
    IncludiZona = InclusioneSensore,
    EscludiZona = EsclusioneSensore,
    Inserito = InserisciGruppo,
    Disinserito = DisinserisciGruppo,
    InseritoParziale = InserimentoParzialeGruppo,
    InseritoIstantaneo = InserimentoIstantaneoGruppo,
    On = AttivazioneUscita,
    Off = DisattivazioneUscita,
    InvioCodice = 13
  }
}
