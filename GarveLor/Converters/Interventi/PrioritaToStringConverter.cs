using CyroLio.Helpers;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Interventi
{
    public class PrioritaToStringConverter : IValueConverter
    {
        /// <summary>
        /// Convert.ToInt32 accepts numeric types and numeric strings; null becomes 0 and shows as
        /// EnumPriorita 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An EnumPriorita, or the int LabelId of an appointment.
            return StringGetter.GetString((TicketEnumerazioni.EnumPriorita)System.Convert.ToInt32(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
