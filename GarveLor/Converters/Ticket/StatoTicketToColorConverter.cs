using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{
    public class StatoTicketToColorConverter : IValueConverter
    {
        /// <summary>
        /// Unlike StatoTicketToStringConverter, an int state is not converted; only a boxed
        /// StatoTicket or its underlying type unboxes.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a StatoTicket; null or another type throws.
            return ColorGetter.GetColor((StatoTicket)value).ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
