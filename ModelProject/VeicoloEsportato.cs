using JalleNix;
using System;
using System.Xml.Serialization;

namespace ModelProject
{
    public class VeicoloEsportato
    {
        public Guid IdVeicolo { get; set; }
        public string Nome { get; set; }
        public string Targa { get; set; }
        public TipoAlimentazioneVeicolo TipoAlimentazione { get; set; }
        /// <summary>
        /// Il numero caratteristico del veicolo, che NON é calcolato in base alla sequenza della lista, bensì é univoco e dato dall'operatore (es: il veicolo 16 può essere il prossimo veicolo messo in ordine dopo il 15).
        /// </summary>
        public int? NumeroVeicolo { get; set; }
        public int? KmTagliando { get; set; }
        public string ModelloVeicolo { get; set; }
        public int? KmCinghia { get; set; }
        public DateTime? ScadenzaBollo { get; set; }
        public DateTime? ScadenzaAssicurazione { get; set; }
        public DateTime? ScadenzaRevisione { get; set; }

        #region Properties calcolate
        /// <summary>
        /// Example: NumeroVeicolo 16 and Nome "Furgone" give "16 • Furgone"; without a number only
        /// Nome.
        /// </summary>
        public string Stringa
        {
            get
            {
                string stringa = NumeroVeicolo.HasValue ? string.Format("{0} • {1}", NumeroVeicolo, Nome) : Nome;
                return stringa;
            }
        }
        #endregion

        #region Override delle funzioni di libreria
        public override string ToString()
        {
            return Stringa;
        }
        #endregion
    }
}
