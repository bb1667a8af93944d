/*
 * An operator's permission request: title, description, permission type, origin, optional
 * coordinates and start and end dates.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class RichiestaPermessoOperatore
    {
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public JalleNix.TipoPermessoOperatore TipoPermesso { get; set; }
        public TicketEnumerazioni.OrigineTicket Origine { get; set; }
        public double? Latitudine { get; set; }
        public double? Longitudine { get; set; }
        /// <summary>
        /// Non-nullable, so an unset start or end date stays DateTime.MinValue.
        /// </summary>
        public DateTime DataInizio { get; set; }
        public DateTime DataFine { get; set; }
    }

}
