using CyroLio.Helpers;
using JalleNix;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class TipoAlimentazioneToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value must be a boxed TipoAlimentazioneVeicolo or its underlying type, or
            // the cast throws.
            if (value == null)
                return string.Empty;
            return StringGetter.GetString((TipoAlimentazioneVeicolo)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
