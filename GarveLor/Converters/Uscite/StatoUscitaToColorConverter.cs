using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Uscite
{
    public class StatoUscitaToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // As UscitaEsportata.Colore: null and "E" are red, any other state green.
            if (value == null || value.ToString() == "E")
                return MaterialColors.Red.ToColor();
            // Any other value, an unknown code or a lowercase "e" included, shows green; the match
            // is case-sensitive.
            return MaterialColors.Green.ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
