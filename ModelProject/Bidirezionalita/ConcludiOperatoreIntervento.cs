/*
 * Describes an operator closing their part of one intervention: intervention and operator ids, a
 * comment, the kilometre calculation mode, whether the operator's base is ignored, optional
 * coordinates and an optional origin. It can be built empty and filled through setters, or filled
 * in one call through the full constructor.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class ConcludiOperatoreIntervento
    {
        public Guid IdIntervento { get; set; }
        public Guid IdOperatore { get; set; }
        public string Commento { get; set; }
        public TicketEnumerazioni.CalcolaDistanza TipoCalcoloKm { get; set; }
        public bool IgnoraSedeOperatore { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
        /// <summary>
        /// Nullable here, unlike the other request types in this namespace that declare an
        /// OrigineTicket origin.
        /// </summary>
        public TicketEnumerazioni.OrigineTicket? Origine { get; set; }

        /// <summary>
        /// Leaves every property at its default: Guid.Empty ids, null comment and coordinates.
        /// </summary>
        public ConcludiOperatoreIntervento()
        {
        }
        /// <summary>
        /// Copies each argument unchanged into its property, with no checks, so a null comment or
        /// null coordinates stay null.
        /// </summary>
        public ConcludiOperatoreIntervento(Guid idIntervento, Guid idOperatore, string commento, TicketEnumerazioni.CalcolaDistanza tipoCalcoloKm, bool ignoraSedeOperatore, double? latitudineOperatore, double? longitudineOperatore, TicketEnumerazioni.OrigineTicket? origine)
        {

            IdIntervento = idIntervento;
            IdOperatore = idOperatore;
            Commento = commento;
            TipoCalcoloKm = tipoCalcoloKm;
            IgnoraSedeOperatore = ignoraSedeOperatore;
            LatitudineOperatore = latitudineOperatore;
            LongitudineOperatore = longitudineOperatore;
            Origine = origine;
        }
    }
}
