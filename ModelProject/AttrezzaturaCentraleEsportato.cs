/*
 * Equipment entry with id, name and integer quantity, built empty for deserializers or through the
 * constructor that sets all three.
 */
using System;

namespace ModelProject
{
    public class AttrezzaturaCentraleEsportato
    {
        public Guid IdAttrezzatura { get; set; }
        public string Nome { get; set; }
        public int Quantita { get; set; }

        public AttrezzaturaCentraleEsportato()
        {
        }

        public AttrezzaturaCentraleEsportato(Guid idAttrezzatura, string nome, int quantita)
        {
            IdAttrezzatura = idAttrezzatura;
            Nome = nome;
            Quantita = quantita;
        }
    }
}
