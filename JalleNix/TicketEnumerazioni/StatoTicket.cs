/*
 * Numbers the ticket states. Only PresoInCarico and InterventoPianificato carry Display labels,
 * and four aliases reuse the values 1 to 4.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  /// <summary>
  /// Ticket state. Nessuno is the default at 0.
  /// </summary>
  public enum StatoTicket
  {
    Nessuno = 0,
    Aperto = 1,
    [Display(Description = "Preso in carico", Name = "Preso in carico")] PresoInCarico = 2,
    [Display(Description = "Intervento pianificato", Name = "Intervento pianificato")] InterventoPianificato = 3,
    Chiuso = 4,
    Richiesta = Aperto,
    Lavorazione = PresoInCarico,
    Attesa = InterventoPianificato,
    Completato = Chiuso,
    /// <summary>
    /// Sospeso is 5, a value of its own.
    /// </summary>
    Sospeso = 5
  }
}
