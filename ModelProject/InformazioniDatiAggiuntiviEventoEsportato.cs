using System;
using JalleNix;

namespace ModelProject
{
    /// <summary>
    /// Metadata for a file or data item attached to a panel event.
    /// </summary>
    public class InformazioniDatiAggiuntiviEventoEsportato
    {
        /// <summary>
        /// Id evento della centrale
        /// </summary>
        public Guid IdEvento { get; set; }

        /// <summary>
        /// Id dettaglio dell'evento
        /// </summary>
        public Guid? IdDettaglioEvento { get; set; }

        /// <summary>
        /// Id univoco delle informazioni aggiuntive
        /// </summary>
        public Guid IdInfoAggiuntive { get; set; }

        /// <summary>
        /// Nome assegnato quando l'immagine viene caricata
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Serve per i tipi di dati non standard, alla app non verrà visualizzata
        /// se non verrà riconosciuta tra le tipologie presenti nell'app
        /// </summary>
        public string Tipologia { get; set; }

        /// <summary>
        /// Il tipo informazione (tipo di TipoInformazioneDatiAggiuntivi)
        /// </summary>
        public int TipoInformazione { get; set; }
        public string Descrizione { get; set; }

        /// <summary>
        /// Data di riferimento dei dati (data del salvataggio)
        /// </summary>
        public DateTime DataInformazione { get; set; }

        /// <summary>
        /// Data di copia remota del file
        /// </summary>
        public DateTime? DataCopiaWeb { get; set; }

        /// <summary>
        /// Nome del file originale
        /// </summary>
        public string FileNameOriginale { get; set; }

        /// <summary>
        /// Estensione senza .
        /// </summary>
        public string Estensione { get; set; }

        /// <summary>
        /// Informazioni su lunghezza in byte del file
        /// </summary>
        public long DimensioneByte { get; set; }

        /// <summary>
        /// Se true sarà presente in azure direttamente nel blob
        /// </summary>
        public bool PresenteInBlob { get; set; }

        /// <summary>
        /// Nome del blob su cui salvare il file, all'interno così non potranno sovrascriverlo
        /// </summary>
        public string NomeBlob { get; set; }

        /// <summary>
        /// Questo è presente quando inviato tramite app, così da poterne generare una thumbnail lato server
        /// </summary>
        public string NomeBlobThb { get; set; }
    }
}
