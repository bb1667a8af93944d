using System;

namespace ModelProject
{
    public class ArticoloSerializzabile
    {
        public Guid Id { get; set; }
        public double Quantita { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Codice { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Descrizione { get; set; }

        /// <summary>
        /// Protected so serializers and subclasses can create an empty instance; other code must
        /// supply an id and quantity.
        /// </summary>
        protected ArticoloSerializzabile()
        {
        }

        public ArticoloSerializzabile(Guid id, double quantita)
        {
            Id = id;
            Quantita = quantita;
        }

        /// <summary>
        /// Copies the article's identity fields; a null articolo throws NullReferenceException.
        /// </summary>
        public ArticoloSerializzabile(ArticoloEsportato articolo, double quantita)
        {
            Id = articolo.IdArticolo;
            Quantita = quantita;
            Codice = articolo.Codice;
            Nome = articolo.Nome;
            Descrizione = articolo.Descrizione;
        }
    }
}
