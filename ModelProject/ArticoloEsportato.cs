/*
 * Exported article with id, code, name and description, built empty for deserializers or from all
 * four values. CodiceNome joins code and name, so "A1" and "Cavo" give "A1 • Cavo"; JsonIgnore
 * keeps it out of Newtonsoft.Json output.
 */
using System;
using Newtonsoft.Json;

namespace ModelProject
{
    public class ArticoloEsportato
    {
        public Guid IdArticolo { get; set; }
        public string Codice { get; set; }
        public string Nome { get; set; }
        public string Descrizione { get; set; }

        public ArticoloEsportato()
        {
        }

        public ArticoloEsportato(Guid idArticolo, string codice, string nome, string descrizione)
        {
            IdArticolo = idArticolo;
            Codice = codice;
            Nome = nome;
            Descrizione = descrizione;
        }

        /// <summary>
        /// Non viene serializzata
        /// </summary>
        [JsonIgnore]
        public string CodiceNome => Codice + " • " + Nome;
    }
}
