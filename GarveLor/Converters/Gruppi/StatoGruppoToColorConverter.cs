using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Gruppi
{
    public class StatoGruppoToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // As GruppoSensoriEsportato.Colore: null and "R" (disarmed) are green, armed red.
            if (value == null || value.ToString() == "R")
                return MaterialColors.Green.ToColor();
            // Any other value, including an unknown code or a lowercase "r", is taken as armed.
            return MaterialColors.Red.ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
