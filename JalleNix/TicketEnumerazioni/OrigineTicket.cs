/*
 * Ticket origins as numeric codes; values 0 to 6 carry Display labels.
 */
using System.ComponentModel.DataAnnotations;

namespace TicketEnumerazioni
{
  /// <summary>
  /// Ticket origin. NonImpostato is 0. The Display Name is the label shown to users.
  /// </summary>
  public enum OrigineTicket
  {
    [Display(Description = "Non impostato", Name = "Non impostato")] NonImpostato = 0,
    [Display(Description = "PSS Automatico", Name = "PSS Automatico")] PssAutomatico = 1,
    [Display(Description = "Applicazione", Name = "Applicazione")] App = 2,
    [Display(Description = "Web", Name = "Web")] Web = 3,
    [Display(Description = "Ufficio", Name = "Ufficio")] Ufficio = 4,
    [Display(Description = "PSS Manuale", Name = "PSS Manuale")] PssManuale = 5,
    [Display(Description = "Scadenza", Name = "Scadenza")] Scadenza = 6,
    /// <summary>
    /// AppDipendente, AppAndroid and DaApp all equal App (2), so once stored they cannot be told
    /// apart.
    /// </summary>
    AppDipendente = App,
    AppAndroid = App,
    DaApp = App,
    /// <summary>
    /// SmartSecurity (7) has no Display attribute, so it has no label.
    /// </summary>
    SmartSecurity = 7
  }
}
