using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class ToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Shows the item's own ToString, e.g. "Numero • Nome" for groups and sensors.
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
