using CyroLio.Helpers;
using System;
using System.Globalization;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{
    public class StatoTicketToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A StatoTicket, or the int Stato of a ticket update.
            if (value == null)
                return string.Empty;
            // Convert.ToInt32 lets a boxed enum, an int or a numeric string through; the number is
            // then shown as its StatoTicket text.
            return StringGetter.GetString((StatoTicket)System.Convert.ToInt32(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
