/*
 * Holds one scheduled entry with its state, optional type, fulfilment date, closing comment and
 * the Guids of any event, ticket or intervention generated from it. The four-argument constructor
 * sets the identity, name, occurrence date and state.
 */
using System;

namespace ModelProject
{
    public class ScadenzaCentraleEsportata
    {
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Messaggio { get; set; }
        public DateTime DataOccorrenza { get; set; }
        public int? Tipo { get; set; }
        public int Stato { get; set; }
        public Guid? IdEventoGenerato { get; set; }
        public Guid? IdTicketGenerato { get; set; }
        public Guid? IdInterventoGenerato { get; set; }
        public DateTime? DataAdempimento { get; set; }
        public string CommentoChiusura { get; set; }

        public ScadenzaCentraleEsportata() { }

        public ScadenzaCentraleEsportata(Guid id, string nome, DateTime? dataOccorrenza, int stato)
        {
            this.Id = id;
            this.Nome = nome;
            // DataOccorrenza is non-nullable, so a null argument falls back to the fixed date
            // built here instead of failing.
            this.DataOccorrenza = dataOccorrenza ?? new DateTime(2000, 1, 1);
            this.Stato = stato;
        }
    }
}
