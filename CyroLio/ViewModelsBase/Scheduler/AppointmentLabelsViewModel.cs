/*
 * Scheduler label built from a priority: Id is the enum's integer value, Caption comes from
 * StringGetter, and Color is passed through unchanged.
 */
namespace CyroLio.ViewModelsBase.Scheduler
{
    public class AppointmentLabelsViewModel
    {
        public int Id { get; set; }

        public string Caption { get; set; }

        public object Color { get; set; }
        public AppointmentLabelsViewModel()
        {

        }

        public AppointmentLabelsViewModel(TicketEnumerazioni.EnumPriorita priorita, object color = null)
        {
            Id = (int)priorita;
            Caption = Helpers.StringGetter.GetString(priorita);
            Color = color;
        }
    }
}
