using CyroLio.Helpers;
using JalleNix;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Permessi
{
    public class TipoPermessoOperatoreToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null throws here, unlike TipoPermessoAttualeToStringConverter, which returns empty
            // text for a colleague with no leave.
            return StringGetter.GetString((TipoPermessoOperatore)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
