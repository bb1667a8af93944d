/*
 * Carries one record as plain serializable properties: customer and site address, state and
 * priority stored as integers, dates, coordinates, assigned operators and causes. Typed wrappers
 * read and write the raw integers through casts, so the integer fields remain the only stored
 * value. StatoInterventoEsteso derives a display state from Stato plus the two continuation flags,
 * and Nome and IndirizzoCompleto build display strings from the site and address fields. ToString
 * returns Nome, and DistanzaInStringa formats Distanza.
 */
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class InterventoEsportato
    {
        public Guid IdIntervento { get; set; }
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public string RagioneSociale { get; set; }
        public string Indirizzo { get; set; }
        public string Citta { get; set; }
        public string Provincia { get; set; }
        public string Cap { get; set; }
        public string Civico { get; set; }
        public string Localita { get; set; }
        public string Nazione { get; set; }
        public string Telefono { get; set; }
        /// <summary>
        /// Raw integer behind StatoIntervento and StatoInterventoEsteso; any integer is accepted
        /// and cast as is by their getters.
        /// </summary>
        public int Stato { get; set; }
        public int Priorita { get; set; }
        public int? Origine { get; set; }
        public string TipoIntervento { get; set; }
        public Guid? IdCliente { get; set; }
        public int? IdNumericoCliente { get; set; }
        public string NomeCliente { get; set; }
        public int? StatoPagamentiCliente { get; set; }
        public TipologiaStatoPagamentoClienteEsportato StatoPagamentoCliente { get; set; }


        public string IdCentrale { get; set; }
        public string NomeCentrale { get; set; }
        public bool? ContrattoAttivo { get; set; }

        public DateTime UltimoAggiornamento { get; set; }
        public DateTime? DataCreazione { get; set; }
        public DateTime? DataApertura { get; set; }
        public DateTime? DataPianificato { get; set; }
        public DateTime? DataInizio { get; set; }
        public DateTime? DataFine { get; set; }
        public DateTime? DataChiusura { get; set; }

        public double? Latitudine { get; set; }
        public double? Longitudine { get; set; }

        public string OperatoreAssegnato { get; set; }
        public string OperatoreCreazione { get; set; }

        public Guid? IdCentraleGuid { get; set; }
        public int? TipoInterventoId { get; set; }
        public Guid? IdOperatoreAssegnato { get; set; }
        public string CodiceIntervento { get; set; }
        public int? MinutiPianificati { get; set; }
        public int? TipoMetodologiaSvolgimento { get; set; }
        public int? Visibilita { get; set; }
        public string NoteRelazione { get; set; }
        public string NoteRelazioneInterne { get; set; }
        public int? NumeroSolleciti { get; set; }
        public List<CausaleInterventoEsportata> Causali { get; set; }
        public int NumeroTecniciRichiesti { get; set; }
        public List<OperatoreInterventoEsportato> OperatoriIntervento { get; set; }
        public bool IsPartecipante { get; set; }
        public int NumeroTecniciAttuali { get; set; }
        public string NoteAperturaInterne { get; set; }

        public double Distanza { get; set; }


        public bool RichiestoProseguimentoLavoro { get; set; }
        public bool InterventoSuccessivoTerminato { get; set; }

        /// <summary>
        /// Setting this writes the enum's integer into Stato and reading casts Stato back, so the
        /// enum view and the integer always agree.
        /// </summary>
        public TicketEnumerazioni.StatoIntervento StatoIntervento
        {
            get
            {
                return (TicketEnumerazioni.StatoIntervento)this.Stato;
            }
            set
            {
                this.Stato = (int)value;
            }
        }

        /// <summary>
        /// The getter reports Interrotto in one case where Stato says Terminato. The setter
        /// discards its value, so assigning to this property leaves Stato and both flags unchanged.
        /// </summary>
        public TicketEnumerazioni.StatoIntervento StatoInterventoEsteso
        {
            get
            {
                var stato = this.StatoIntervento;
                // Example: Stato Terminato, RichiestoProseguimentoLavoro true and
                // InterventoSuccessivoTerminato false gives Interrotto; if the continuation is
                // already marked finished, or none was requested, Terminato is kept. Any other
                // state passes through unchanged.
                if (stato == TicketEnumerazioni.StatoIntervento.Terminato && RichiestoProseguimentoLavoro && !InterventoSuccessivoTerminato)
                    stato = TicketEnumerazioni.StatoIntervento.Interrotto;

                return stato;
            }
            set
            {

            }
        }

        /// <summary>
        /// Typed view over Priorita, using the same cast-based round trip as StatoIntervento.
        /// </summary>
        public TicketEnumerazioni.EnumPriorita EnumPriorita
        {
            get
            {
                return (TicketEnumerazioni.EnumPriorita)this.Priorita;
            }

            set
            {
                this.Priorita = (int)value;
            }
        }

        public JalleNix.TipoMetodologiaSvolgimento EnumTipoMetodologiaSvolgimento
        {
            get
            {
                // A null TipoMetodologiaSvolgimento reads as the enum's default, the member with
                // value 0. The setter always stores a non-null integer, so the field is never null
                // again after a set.
                return this.TipoMetodologiaSvolgimento == null ? default(JalleNix.TipoMetodologiaSvolgimento) : (JalleNix.TipoMetodologiaSvolgimento)this.TipoMetodologiaSvolgimento;
            }
            set
            {
                this.TipoMetodologiaSvolgimento = (int)value;
            }
        }

        /// <summary>
        /// Display name. It is just RagioneSociale when IdCentrale is null or empty; otherwise
        /// IdCentrale "A", RagioneSociale "B" and NomeCentrale "C" give "A • B (C)". A null
        /// NomeCentrale leaves empty parentheses.
        /// </summary>
        public string Nome
        {
            get
            {
                if (String.IsNullOrEmpty(this.IdCentrale))
                    return this.RagioneSociale;

                return this.IdCentrale + " • " + this.RagioneSociale + " (" + this.NomeCentrale + ")";
            }
        }

        /// <summary>
        /// Joins the address parts in a fixed order. Indirizzo comes first, then Civico after a
        /// space, then Cap, Localita and Citta, each after a comma when text already precedes it.
        /// Provincia follows in parentheses, and Nazione comes last after a comma.
        /// </summary>
        public string IndirizzoCompleto
        {
            get
            {
                string ind = !String.IsNullOrEmpty(this.Indirizzo) ? this.Indirizzo : "";

                // Civico, Cap and Localita are skipped when they are whitespace-only, while
                // Indirizzo, Citta, Provincia and Nazione are skipped only when null or empty.
                if (!String.IsNullOrWhiteSpace(this.Civico))
                {
                    if (!String.IsNullOrEmpty(ind))
                        ind += " ";

                    ind += this.Civico;
                }
                if (!String.IsNullOrWhiteSpace(this.Cap))
                {
                    if (!String.IsNullOrEmpty(ind))
                        ind += ", ";

                    ind += this.Cap;
                }
                if (!String.IsNullOrWhiteSpace(this.Localita))
                {
                    if (!String.IsNullOrEmpty(ind))
                        ind += ", ";

                    ind += this.Localita;
                }
                if (!String.IsNullOrEmpty(this.Citta))
                {
                    if (!String.IsNullOrEmpty(ind))
                        ind += ", ";

                    ind += this.Citta;
                }
                // Appended without a comma and without checking ind. Example: "Via X", "3",
                // "00100", "Roma", "RM", "IT" gives "Via X 3, 00100, Roma (RM), IT".
                if (!String.IsNullOrEmpty(this.Provincia))
                    ind = ind + " (" + this.Provincia + ")";

                if (!String.IsNullOrEmpty(this.Nazione))
                {
                    if (!String.IsNullOrEmpty(ind))
                        ind += ", ";

                    ind += this.Nazione;
                }

                return ind;
            }
        }

        public override string ToString()
        {
            return Nome;
        }

        /// <summary>
        /// Derived from Distanza and excluded from Newtonsoft JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string DistanzaInStringa
        {
            get
            {
                // No format provider is passed, so the current culture decides the decimal
                // separator: 12.5 prints as "12.5 km" or "12,5 km".
                return String.Format("{0} km", Distanza);
            }
        }
    }
}
