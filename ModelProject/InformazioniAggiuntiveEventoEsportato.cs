using System;
using Newtonsoft.Json;

namespace ModelProject
{
    /// <summary>
    /// Extra information attached to an event; Tipo is a raw integer code.
    /// </summary>
    public class InformazioniAggiuntiveEventoEsportato
    {
        public DateTime? DataRiferimento { get; set; }
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public int Tipo { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string UrlThb { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string UrlDownload { get; set; }
        /// <summary>
        /// Empty Guid when the item has no additional reference.
        /// </summary>
        public Guid IdRiferimentoAggiuntivo { get; set; }
        public string NomeFileOriginale { get; set; }
        public string NomeFileLease { get; set; }
    }
}
