/*
 * A ticket type as an id and name pair whose ToString returns the name alone.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace ModelProject
{
    public class TipoTicketEsportato
    {
        #region Public
        public int Id { get; set; }
        public string Nome { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Id at 0 and Nome null.
        /// </summary>
        public TipoTicketEsportato()
        {
        }
        public TipoTicketEsportato(int id, string nome)
        {
            Id = id;
            Nome = nome;
        }
        #endregion


        #region Override delle funzioni di libreria
        public override string ToString()
        {
            // Nome is returned unchanged, null included.
            string stringa=Nome;
            return stringa;
        }
        #endregion
    }
}
