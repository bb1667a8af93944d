using CyroLio.Helpers;
using JalleNix;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Interventi
{
    public class TipoMetodologiaSvolgimentoToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, or a value boxed as another type, throws here rather than showing empty text.
            return StringGetter.GetString((TipoMetodologiaSvolgimento)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
