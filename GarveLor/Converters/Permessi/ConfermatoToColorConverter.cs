/*
 * Chooses green or red for a confirmation value, then can scale the alpha by a parameter parsed
 * with the invariant culture as a number from 0 to 1.
 */
using ColorConverters;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Permessi
{
    public class ConfermatoToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string g;
            // Null and false give red, and true gives green. Any other non-null value, such as a
            // string, also gives green.
            if (value == null) g = MaterialColors.Red;
            else if (value is bool)
            {
                var conf = (bool)value;
                g = conf ? MaterialColors.Green : MaterialColors.Red;
            }
            else g = MaterialColors.Green;

            var c = Color.FromHex(g);

            if (parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
            {
                if (d >= 0 && d <= 1) c = c.MultiplyAlpha(d);
            }

            return c;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
