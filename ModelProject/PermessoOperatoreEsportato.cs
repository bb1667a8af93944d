/*
 * Holds one operator permission request with its request, start, end and confirmation dates and an
 * integer TipoPermesso. EnumTipoPermesso casts that integer to and from the JalleNix enum, and
 * RangeInizioFine formats the start and end dates. Both are excluded from Newtonsoft JSON, so only
 * the raw integer and date fields are serialized.
 */
using System;

namespace ModelProject
{
    public class PermessoOperatoreEsportato
    {
        public Guid IdPermessoOperatore { get; set; }
        public Guid IdOperatore { get; set; }
        public string NomeOperatore { get; set; }
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public int TipoPermesso { get; set; }
        public DateTime? DataRichiesta { get; set; }
        public DateTime? DataInizio { get; set; }
        public DateTime? DataFine { get; set; }
        public DateTime? DataConfermaPermesso { get; set; }
        public bool Eliminabile { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public JalleNix.TipoPermessoOperatore EnumTipoPermesso
        {
            set
            {
                this.TipoPermesso = (int)value;
            }

            get
            {
                return (JalleNix.TipoPermessoOperatore)this.TipoPermesso;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string RangeInizioFine
        {
            get
            {
                // Both dates are needed; if either is null, the result is null. Each date uses the
                // general "G" pattern of the current culture (short date plus long time), and the
                // two are joined by " - ".
                if (this.DataInizio != null && this.DataFine != null)
                    return this.DataInizio.Value.ToString("G") + " - " + this.DataFine.Value.ToString("G");

                return null;
            }
        }
    }
}
