/*
 * Pairs a Guid Id with a Descrizione; the two-argument constructor sets both, and the empty one
 * leaves defaults.
 */
using System;

namespace ModelProject
{
    public class ManutenzioneEsportata
    {
        public ManutenzioneEsportata() { }

        public ManutenzioneEsportata(Guid id, string descrizione)
        {
            this.Id = id;
            this.Descrizione = descrizione;
        }

        public Guid Id { get; set; }
        public string Descrizione { get; set; }
    }
}
