using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Colleghi
{
    public class LocalizzatoToColorConverter : IValueConverter
    {
        /// <summary>
        /// Any non-bool value falls to red too, not only null and false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null counts as not located, as in LocalizzatoToStringConverter.
            return value is bool localizzato && localizzato ? MaterialColors.Green.ToColor() : MaterialColors.Red.ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
