/*
 * Light list row for a panel: id, names, state flags, last transmission and contract name. Unlike
 * CentraleEsportata, which derives Stringa from IdNumerico and the client name, here Stringa is a
 * plain settable property that the sender fills in.
 */
using System;

namespace ModelProject
{
    public class CentraleListItem
    {
        public Guid IdCentrale { get; set; }
        public string Nome { get; set; }
        public string IdNumerico { get; set; }
        public int TipoCentrale { get; set; }
        public bool IsCongelata { get; set; }
        public bool IsContrattoAttivo { get; set; }
        public bool IsAlive { get; set; }
        public bool TestMode { get; set; }
        public string NomeCliente { get; set; }
        public string NomeCentrale { get; set; }
        public string IndirizzoCompleto { get; set; }
        public DateTime? UltimaTrasmissioneNew { get; set; }
        public string NomeContratto { get; set; }

        /// <summary>
        /// A string representation of the item
        /// </summary>
        public string Stringa { get; set; }

        /// <summary>
        /// Visualizzazione
        /// </summary>
        public override string ToString()
        {
            // Returns null when Stringa was never set.
            return Stringa;
        }
    }
}
