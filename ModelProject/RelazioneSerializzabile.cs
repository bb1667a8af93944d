/*
 * Carries the data of one RelazioneSerializzabile keyed by IdIntervento: time span, hours, notes,
 * state, distance mode, signatures, customer email, operator position, and lists of articles,
 * colleagues, maintenance items, causes and attachments. The public constructor copies its
 * arguments into properties, converting the state enum to an int and wrapping the start and end
 * times as nullable. Km is not among them.
 */
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class RelazioneSerializzabile
    {
        /// <summary>
        /// Protected, so outside code must use the full constructor, while derived classes can
        /// still create an empty instance.
        /// </summary>
        protected RelazioneSerializzabile() { }

        /// <summary>
        /// No argument is validated. The list arguments are stored as references, so later changes
        /// to a caller's list also show up here.
        /// </summary>
        public RelazioneSerializzabile(Guid idIntervento,
            List<ArticoloSerializzabile> articoli,
            TicketEnumerazioni.CalcolaDistanza tipoCalcolo,
            Boolean ignoraSedeOperatore,
            double ore,
            string note,
            string noteInterne,
            TicketEnumerazioni.StatoImpiantoIntervento stato,
            DateTime inizio,
            DateTime fine,
            List<CollegaRelazioneSerializzabile> colleghi,
            List<ManutenzioneEsportata> manutenzioni,
            List<TipologiaCausaleInterventoEsportata> causali,
            string firmaTecnico,
            string firmaCliente,
            bool clienteNonPresente,
            string emailCliente,
            int? tipoMetodologiaSvolgimento,
            bool richiestoProseguimentoLavoro,
            int? tipoPagamentoInRelazione,
            double? latitudineOperatore = null,
            double? longitudineOperatore = null,
            List<AllegatoRelazioneInterventoEsportato> allegati = null
            )
        {
            this.IdIntervento = idIntervento;
            this.Ore = ore;
            this.Note = note;
            this.NoteInterne = noteInterne;
            // The constructor always fills both dates, so instances built this way start with
            // non-null DataInizio and DataFine, although the properties allow null.
            this.DataInizio = new DateTime?(inizio);
            this.DataFine = new DateTime?(fine);
            this.Articoli = articoli;
            this.Manutenzioni = manutenzioni;
            this.Causali = causali;
            this.Colleghi = colleghi;
            this.TipoCalcoloKm = tipoCalcolo;
            this.IgnoraSedeOperatore = ignoraSedeOperatore;
            // Stato holds the integer of a StatoImpiantoIntervento value, not a StatoIntervento,
            // so readers must cast it back to that enum.
            this.Stato = (int)stato;
            this.FirmaTecnico = firmaTecnico;
            this.FirmaCliente = firmaCliente;
            this.ClienteNonPresente = clienteNonPresente;
            this.EmailCliente = emailCliente;
            this.LatitudineOperatore = latitudineOperatore;
            this.LongitudineOperatore = longitudineOperatore;
            this.Allegati = allegati;
            this.TipoMetodologiaSvolgimento = tipoMetodologiaSvolgimento;
            this.RichiestoProseguimentoLavoro = richiestoProseguimentoLavoro;
            this.TipoPagamentoInRelazione = tipoPagamentoInRelazione;
        }

        public Guid IdIntervento { get; set; }
        /// <summary>
        /// Not set by the constructor; it stays 0 unless assigned afterwards.
        /// </summary>
        public int Km { get; set; }
        public double Ore { get; set; }
        public string Note { get; set; }
        public string NoteInterne { get; set; }
        public int Stato { get; set; }
        public TicketEnumerazioni.CalcolaDistanza TipoCalcoloKm { get; set; }
        public bool IgnoraSedeOperatore { get; set; }
        public DateTime? DataInizio { get; set; }
        public DateTime? DataFine { get; set; }
        public List<ArticoloSerializzabile> Articoli { get; set; }
        public List<ManutenzioneEsportata> Manutenzioni { get; set; }
        public List<TipologiaCausaleInterventoEsportata> Causali { get; set; }
        public List<CollegaRelazioneSerializzabile> Colleghi { get; set; }
        public string FirmaTecnico { get; set; }
        public string FirmaCliente { get; set; }
        public bool ClienteNonPresente { get; set; }
        public string EmailCliente { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
        public int? TipoMetodologiaSvolgimento { get; set; }
        public bool RichiestoProseguimentoLavoro { get; set; }
        public int? TipoPagamentoInRelazione { get; set; }
        public List<AllegatoRelazioneInterventoEsportato> Allegati { get; set; }
    }
}
