/*
 * Transmission causes listed out of numeric order, with explicit codes from 0 to 200. Sconosciuta
 * is zero and the default.
 */
namespace JalleNix
{
  public enum TipologiaCausaTrasmissione
  {
    Azione = 1,
    Sconosciuta = 0,
    EmailCopiaSede = 11,
    TestTecnico = 2,
    RitornoSopravvivenzaTecnicoLocalizzazione = 20,
    AwakeSopravvivenzaTecnicoLocalizzazione = 21,
    ComandiBidirezionalita = 10,
    SopravvivenzaCentrale = 4,
    ComandoTecnico = 3,
    ComandoUtenteSms = 5,
    MessaggioSistema = 100,
    Scadenza = 6,
    MessaggioManuale = 12,
    MessaggioMassivo = 13,
    /// <summary>
    /// ComandoRisveglio and AwakeSopravvivenzaTecnicoLocalizzazione both have the value 21, so they
    /// compare equal and cannot both be case labels.
    /// </summary>
    ComandoRisveglio = 21,
    AggiornamentoIntervento = 30,
    InvioRelazione = 31,
    TestNotificheTecnico = 101,
    ComandoSmsCentrale = 102,
    AzioneDefault = 103,
    ConfigurazioneImpianto = 104,
    PermessoOperatore = 200,
    InvioLocalizzazioneCentrale = 22,
    InvioPianificazione = 41,
  }
}
