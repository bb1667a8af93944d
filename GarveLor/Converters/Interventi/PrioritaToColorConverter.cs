/*
 * Maps a TicketEnumerazioni.EnumPriorita value to the color ColorGetter gives for it, and can
 * scale its opacity by a numeric converter parameter.
 */
using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Interventi
{
    public class PrioritaToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color c = ColorGetter.GetColor((TicketEnumerazioni.EnumPriorita)value).ToColor();

            // The parameter is parsed with the invariant culture, so "0.5" halves the alpha, while
            // "0,5" fails to parse and leaves the color unchanged; numbers outside 0 to 1 are
            // ignored.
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
