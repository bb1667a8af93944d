/*
 * Change kinds with sparse explicit codes grouped by tens. SogliaSafe is 5 though listed late, so
 * declaration order does not follow value.
 */
namespace JalleNix
{
  public enum TipoModifica
  {
    Login = 1,
    Modifica = 2,
    Cancellazione = 3,
    Generico = 4,
    Creazione = 6,
    Comandi = 10,
    RipristiniMappa = 20,
    AccessoSotware = 21,
    ChiusuraEvento = 30,
    ChiusuraAllarme = 31,
    CreazioneTurno = 40,
    ModificaTurno = 41,
    CancellazioneTurno = 42,
    CreazioneServizioTurno = 43,
    ModificaServizioTurno = 44,
    CancellazioneServizioTurno = 45,
    SogliaSafe = 5,
    LiveVideo = 50,
  }
}
