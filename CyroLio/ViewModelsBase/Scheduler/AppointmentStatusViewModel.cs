/*
 * Scheduler status entry: Id keeps the StatoIntervento value itself, Caption comes from
 * StringGetter, and an optional Color is passed through.
 */
using TicketEnumerazioni;

namespace CyroLio.ViewModelsBase.Scheduler
{
    public class AppointmentStatusViewModel
    {
        public StatoIntervento Id { get; set; }

        public string Caption { get; set; }

        public object Color { get; set; }

        public AppointmentStatusViewModel(StatoIntervento stato, object color = null)
        {
            Id = stato;
            Caption = Helpers.StringGetter.GetString(stato);
            Color = color;
        }
    }
}
