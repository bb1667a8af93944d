using System;
using System.Globalization;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{
    public class StatoTicketToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// A non-null value that Convert.ToInt32 cannot read throws instead of hiding.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Shown only when a state is set: Nessuno (0) or null hides it.
            return value != null && (StatoTicket)System.Convert.ToInt32(value) != StatoTicket.Nessuno;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
