/*
 * Operator actions on a job, numbered 1 to 5. The last four names are aliases of earlier ones, so
 * Inizio equals Inizia.
 */
namespace TicketEnumerazioni
{
  public enum OperazioneOperatoreIntervento
  {
    Inizia = 1,
    Concludi = 2,
    Sospendi = 3,
    PresaInCarico = 4,
    Scarica = 5,
    Inizio = Inizia,
    Sospenso = Sospendi,
    Scarico = Scarica,
    PartecipanteAssegnato = PresaInCarico,
  }
}
