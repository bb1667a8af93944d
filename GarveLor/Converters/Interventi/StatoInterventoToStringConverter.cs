using CyroLio.Helpers;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Interventi
{
    public class StatoInterventoToStringConverter : IValueConverter
    {
        /// <summary>
        /// Unlike PrioritaToStringConverter there is no Convert.ToInt32, so a long or a string
        /// value throws too.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a StatoIntervento; null or another type throws.
            return StringGetter.GetString((TicketEnumerazioni.StatoIntervento)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
