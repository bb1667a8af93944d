/*
 * Describes one scheduler entry, built from an intervention, from an operator permission, or empty
 * and filled by an object initializer. The intervention constructor works out start, end and
 * all-day from the intervention's dates. When the current operator participates and has dates of
 * their own, it replaces them with the operator's dates clamped inside the intervention's range.
 * IsIntervento and the two model properties tell which source an entry came from.
 */
using ModelProject;
using CyroLio.Helpers;
using System;
using System.Linq;
using System.Text;

namespace CyroLio.ViewModelsBase.Scheduler
{
    public class AppointmentViewModel
    {
        public Guid Id { get; set; }
        public bool AllDay { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int LabelId { get; set; }
        public TicketEnumerazioni.StatoIntervento StatusId { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string RecurrenceInfo { get; set; }
        public bool IsIntervento { get; set; }
        
        /// <summary>
        /// Get-only and assigned only in the intervention constructor; PermessoModel has a setter
        /// so entries built by an initializer can carry a permission.
        /// </summary>
        public InterventoEsportato InterventoModel { get; }

        public PermessoOperatoreEsportato PermessoModel { get; set; }

        public AppointmentViewModel()
        {
        }

        public AppointmentViewModel(InterventoEsportato intervento)
        {
            Id = intervento.IdIntervento;

            #region Inizio e fine
            DateTime? inizio = null;
            DateTime? fine = null;
            bool allday = false;
            // Without DataInizio the planned date is used with MinutiPianificati, which defaults
            // to 30: a planned 9:00 with no minutes gives 9:00–9:30. With no planned date either,
            // only a DaPianificare intervention becomes an all-day entry for today. Any other case
            // leaves both values null, and they later become default(DateTime).
            if (!intervento.DataInizio.HasValue)
            {
                if (intervento.DataPianificato.HasValue)
                {
                    inizio = intervento.DataPianificato.Value;
                    fine = inizio.Value.AddMinutes(intervento.MinutiPianificati ?? 30);
                }
                else
                {
                    if (intervento.StatoIntervento == TicketEnumerazioni.StatoIntervento.DaPianificare)
                    {
                        inizio = DateTime.Today;
                        fine = DateTime.Today;
                        allday = true;
                    }
                }
            }
            else
            {
                inizio = intervento.DataInizio.Value;
                fine = intervento.DataFine ?? inizio.Value.AddMinutes(intervento.MinutiPianificati ?? 30);
            }

            var usaDateOperatore = false;
            if ((intervento.IsPartecipante)
                && intervento.OperatoriIntervento?.Count > 0)
            {
                // se l'operatore è fra i partecipanti, utilizzo le date impostate per lui, così il calendario è specifico all'Operatore e non al Ticket
                var currOper = CostantiApp.Utente.IdOperatore;
                var op = intervento.OperatoriIntervento?.FirstOrDefault(o => o.IdOperatore == currOper);
                if (op != null && (op.DataInizio.HasValue || op.DataPianificata.HasValue))
                {
                    // Operator dates are clamped to the intervention's range. For an intervention
                    // from 9:00 to 12:00 and an operator planned at 8:30 for 60 minutes, Start
                    // becomes 9:00 and End becomes 10:00, measured from the clamped start.
                    // Comparisons against a null inizio or fine are false, so nothing is clamped
                    // in that case.
                    Start = (op.DataInizio ?? op.DataPianificata.Value);
                    if (Start < inizio) Start = inizio.Value;
                    End = op.DataFine ?? Start.AddMinutes(op.MinutiPianificati ?? intervento.MinutiPianificati ?? 30);
                    if (End > fine && !allday) End = fine.Value;
                    usaDateOperatore = true;
                    // Operator-specific entries are never all-day, even when the intervention's
                    // own dates would make one.
                    AllDay = false;
                }
            }

            if (!usaDateOperatore)
            {
                Start = inizio ?? default(DateTime);
                End = fine ?? default(DateTime);
                AllDay = allday;
            }
            #endregion

            // The priority's numeric value becomes the label id, so scheduler labels for
            // interventions must use those numbers.
            LabelId = (int)intervento.EnumPriorita;
            StatusId = intervento.StatoIntervento;
            Subject = intervento.Titolo;
            Description = intervento.Descrizione;
            Location = intervento.IndirizzoCompleto;
            RecurrenceInfo = null;
            IsIntervento = true;

            InterventoModel = intervento;
            PermessoModel = null;
        }

        public AppointmentViewModel(PermessoOperatoreEsportato permesso)
        {
            Id = permesso.IdPermessoOperatore;
            AllDay = false;
            if (permesso.DataInizio.HasValue && permesso.DataFine.HasValue)
            {
                Start = permesso.DataInizio.Value;
                End = permesso.DataFine.Value;
            }
            // Always label 1 and status NonSpecificato. Dates are set only when both are present;
            // otherwise default(DateTime) remains.
            LabelId = 1;
            StatusId = TicketEnumerazioni.StatoIntervento.NonSpecificato;
            Subject = StringGetter.GetString(permesso.EnumTipoPermesso) + " • " + permesso.Titolo;
            Description = permesso.Descrizione;
            Location = null;
            RecurrenceInfo = null;
            IsIntervento = false;

            PermessoModel = permesso;
            InterventoModel = null;
        }
    }
}
