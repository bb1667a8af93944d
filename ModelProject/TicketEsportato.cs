/*
 * Holds one ticket with its customer and site details, title, message, creation and last update
 * times, opener and operator, optional type, priority, visibility and origin codes, its list of
 * updates, and an optional IdIntervento link. The state is stored only as the integer Stato.
 * StatoTicket casts it to and from the enum and is excluded from Newtonsoft JSON, so serialized
 * data carries just the integer.
 */
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class TicketEsportato
    {
        public Guid IdCliente { get; set; }
        public int? IdNumericoCliente { get; set; }
        public string NomeCliente { get; set; }
        public Guid? IdCentrale { get; set; }
        public string IdHexCentrale { get; set; }
        public string NomeCentrale { get; set; }
        public string ModelloCentrale { get; set; }
        public string PerifericaComunicazioneCentrale { get; set; }
        public Guid IdTicket { get; set; }
        public string Titolo { get; set; }
        public string Messaggio { get; set; }
        public DateTime DataCreazione { get; set; }

        public int Stato { get; set; }

        /// <summary>
        /// Casts without a range check, so an integer with no matching StatoTicket member reads
        /// back as that raw value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public TicketEnumerazioni.StatoTicket StatoTicket
        {
            get
            {
                return (TicketEnumerazioni.StatoTicket)this.Stato;
            }
            set
            {
                this.Stato = (int)value;
            }
        }

        public bool FromAzienda { get; set; }
        public string ApertoDa { get; set; }
        public string NomeOperatore { get; set; }
        public string DescrizioneEventoAssociato { get; set; }
        public int? TipoTicketId { get; set; }
        public int? Priorita { get; set; }
        public int? Visibilita { get; set; }
        public int? Origine { get; set; }
        public DateTime UltimoAggiornamento { get; set; }

        public List<AggiornamentoTicketEsportato> Aggiornamenti { get; set; }

        public bool? ContrattoAttivo { get; set; }

        public Guid? IdIntervento { get; set; }
        public string CodiceTicket { get; set; }
    }
}
