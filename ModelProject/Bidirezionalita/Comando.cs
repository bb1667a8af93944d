using System.Collections.Generic;

namespace ModelProject.Bidirezionalita
{
    /// <summary>
    /// A command an output accepts, with its display colour and image.
    /// </summary>
    public class Comando
    {
        public string Testo { get; set; }
        public List<Parametro> Parametri { get; set; }
        public int Tipo { get; set; }
        public JalleNix.TipoComandoCentrale TipoComandoCentrale
        {
            // Tipo is cast with no range check, so unknown numbers become unnamed enum values.
            get { return (JalleNix.TipoComandoCentrale)Tipo; }
        }
        public string Parametro { get; set; }

        public string Obiettivo { get; set; }

        /// <summary>
        /// 0: Nessuna, 1: Nessuna Compatrimento, 2: DaDigitare, 3: Varia In Base Ad Utente, 4: Varia Per Compartimento
        /// </summary>
        public int TipoRichiestaCodice { get; set; }

        /// <summary>
        /// -1: Immagine Sconosciuta, 0: Immagine di Input, 1: Immagine di Stato, 2: Immagine Immessa dall'Utente
        /// </summary>
        public int TipoImmagineComando { get; set; }
        /// <summary>
        /// Enumeratore che indica il tipo di elaborazione che deve subire un valore sul server per poterlo visualizzare correttamente come riceve stato o come comanda la centrale.
        /// </summary>
        public int? TipoElaborazione { get; set; }
        /// <summary>
        /// nome files palette.
        /// </summary>
        public string Colore { get; set; }
        /// <summary>
        /// E' il simbolo del nostro sito da poter utilizzare 
        /// </summary>
        public string Immagine { get; set; }
    }
}
