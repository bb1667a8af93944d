/*
 * Numbers each state a visit can be in. The values 0 to 14 and 107 carry Display labels, some of
 * these have aliases, and a further block from 108 to 127 has no labels.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  /// <summary>
  /// Visit states. 7, 8, 12, 13 and 14 count as closed in StatoInterventoHelper, so that list must
  /// be updated if these values change. Interrotto is at 107, well apart from the rest.
  /// </summary>
  public enum StatoIntervento
  {
    [Display(Description = "Aperto", Name = "Aperto")] Aperto = 0,
    [Display(Description = "Pianificato", Name = "Pianificato")] Pianificato = 1,
    [Display(Description = "Attesa materiale", Name = "Attesa materiale")] AttesaMateriale = 2,
    [Display(Description = "Assegnato a tecnico", Name = "Assegnato a tecnico")] AssegnatoATecnico = 3,
    [Display(Description = "Preso in carico", Name = "Preso in carico")] PresoInCarico = 4,
    [Display(Description = "In corso", Name = "In corso")] InCorso = 5,
    [Display(Description = "Concluso", Name = "Concluso")] Concluso = 6,
    [Display(Description = "Chiuso", Name = "Chiuso")] Chiuso = 7,
    [Display(Description = "Chiuso contabile", Name = "Chiuso contabile")] ChiusoContabile = 8,
    [Display(Description = "Sospeso", Name = "Sospeso")] Sospeso = 9,
    [Display(Description = "Sollecito", Name = "Sollecito")] Sollecito = 10,
    [Display(Description = "Pianificato non assegnato", Name = "Pianificato non assegnato")] PianificatoNonAssegnato = 11,
    [Display(Description = "Apertura contabile", Name = "Apertura contabile")] AperturaContabile = 12,
    [Display(Description = "Gestione contabile", Name = "Gestione contabile")] GestioneContabile = 13,
    [Display(Description = "Chiuso no contabile", Name = "Chiuso no contabile")] ChiusoNoContabile = 14,
    [Display(Description = "Interrotto", Name = "Interrotto")] Interrotto = 107,
    /// <summary>
    /// These five names are aliases. Completed and Terminato both equal Concluso (6), so a stored 6
    /// cannot show which name was used.
    /// </summary>
    Assegnato = AssegnatoATecnico,
    InProgress = InCorso,
    Completed = Concluso,
    Terminato = Concluso,
    PartecipanteAssegnato = PresoInCarico,
    /// <summary>
    /// From 108 the values continue on from Interrotto (107), one per name, up to NonSpecificato
    /// (127). None of them has a Display attribute, so they have no label.
    /// </summary>
    ACCEPTED = 108,
    APPROVED_ARRIVED = 109,
    APPROVED_DEPARTED = 110,
    ARRIVED = 111,
    DEPARTED = 112,
    PAUSED = 113,
    CHANGEREQUESTED = 114,
    WORKDONE = 115,
    CLOSED = 116,
    CLOSED_SERVER = 117,
    CLOSED_TEST_CLIENT = 118,
    CLOSED_WORK_ENDED = 119,
    INVOICED = 120,
    SENT_WORKREPORT = 121,
    RECEIVED_WORKREPORT = 122,
    REJECTED = 123,
    /// <summary>
    /// TeamAssegnato (124) is not an alias of Assegnato, which is 3, so a check for Assegnato does
    /// not match it.
    /// </summary>
    TeamAssegnato = 124,
    ChiusoDaTecnico = 125,
    DaPianificare = 126,
    NonSpecificato = 127
  }
}
