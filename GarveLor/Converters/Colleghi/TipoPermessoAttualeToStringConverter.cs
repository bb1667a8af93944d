using CyroLio.Helpers;
using JalleNix;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Colleghi
{
    public class TipoPermessoAttualeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A colleague with no current leave shows nothing.
            if (value == null)
                return string.Empty;
            // A non-null value must be a boxed TipoPermessoOperatore or its underlying integer
            // type; anything else throws InvalidCastException.
            return StringGetter.GetString((TipoPermessoOperatore)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
