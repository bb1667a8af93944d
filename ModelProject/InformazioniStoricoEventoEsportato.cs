using System;
using System.Collections.Generic;

namespace ModelProject
{
    /// <summary>
    /// Extra event information for a history view; InfoAggiuntive may be null.
    /// </summary>
    public class InformazioniStoricoEventoEsportato
    {
        public Guid IdEvento { get; set; }
        public Guid IdCentrale { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public List<InformazioniAggiuntiveEventoEsportato> InfoAggiuntive { get; set; }
    }
}
