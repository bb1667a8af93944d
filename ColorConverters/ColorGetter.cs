/*
 * Turns ticket states, intervention states and priority levels into hex colour strings from
 * MaterialColors, with one overload per enum. Each overload is a plain switch with no shared
 * state, so calls can come in any order. The ticket-state and priority overloads reject values
 * they do not list, while the intervention-state overload falls back to black.
 */
using System;
using TicketEnumerazioni;

namespace ColorConverters
{
    public static class ColorGetter
    {
        /// <summary>
        /// Each of the five listed ticket states gets its own colour. Any other value, such as an
        /// integer cast to StatoTicket, throws ArgumentOutOfRangeException carrying the value.
        /// </summary>
        public static string GetColor(StatoTicket stato)
        {
            switch (stato)
            {
                case StatoTicket.Chiuso:
                    return MaterialColors.DarkerGray;
                case StatoTicket.Lavorazione:
                    return MaterialColors.Black;
                case StatoTicket.Richiesta:
                    return MaterialColors.Pink;
                case StatoTicket.Attesa:
                    return MaterialColors.Purple;
                case StatoTicket.Sospeso:
                    return MaterialColors.Green;
                default:
                    throw new ArgumentOutOfRangeException(nameof(stato), stato, null);
            }
        }

        /// <summary>
        /// Several intervention states share a colour. CLOSED, the three CLOSED_ variants and
        /// RECEIVED_WORKREPORT all give DarkerGray, and APPROVED_DEPARTED, INVOICED and
        /// SENT_WORKREPORT all give Orange.
        /// </summary>
        public static string GetColor(StatoIntervento stato)
        {
            switch (stato)
            {
                case StatoIntervento.ACCEPTED:
                    return MaterialColors.Black;
                case StatoIntervento.APPROVED_ARRIVED:
                    return MaterialColors.Purple;
                case StatoIntervento.APPROVED_DEPARTED:
                    return MaterialColors.Orange;
                case StatoIntervento.ARRIVED:
                    return MaterialColors.Blue;
                case StatoIntervento.DEPARTED:
                    return MaterialColors.Red;
                case StatoIntervento.PAUSED:
                    return MaterialColors.Brown;
                case StatoIntervento.CHANGEREQUESTED:
                    return MaterialColors.DarkYellow;
                case StatoIntervento.WORKDONE:
                    return MaterialColors.Green;
                case StatoIntervento.CLOSED:
                    return MaterialColors.DarkerGray;
                case StatoIntervento.CLOSED_SERVER:
                case StatoIntervento.CLOSED_TEST_CLIENT:
                case StatoIntervento.CLOSED_WORK_ENDED:
                    return MaterialColors.DarkerGray;
                case StatoIntervento.INVOICED:
                case StatoIntervento.SENT_WORKREPORT:
                    return MaterialColors.Orange;
                case StatoIntervento.RECEIVED_WORKREPORT:
                    return MaterialColors.DarkerGray;
                case StatoIntervento.REJECTED:
                    return MaterialColors.Pink;
                // An unlisted value does not throw here but yields the same Black used for
                // ACCEPTED, so the two cannot be told apart by colour.
                default:
                    return MaterialColors.Black;
            }
        }

        /// <summary>
        /// Priorities run from LightBlue for Bassa to Red for Critica, and unlisted values throw as
        /// in the ticket-state overload.
        /// </summary>
        public static string GetColor(EnumPriorita priorita)
        {
            switch (priorita)
            {
                case EnumPriorita.Bassa:
                    return MaterialColors.LightBlue;
                case EnumPriorita.Media:
                    return MaterialColors.Green;
                case EnumPriorita.Alta:
                    return MaterialColors.Orange;
                case EnumPriorita.Critica:
                    return MaterialColors.Red;
                default:
                    throw new ArgumentOutOfRangeException(nameof(priorita), priorita, null);
            }
        }
    }
}
