using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    /// <summary>
    /// Any non-bool value is treated like null and gives true.
    /// </summary>
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null counts as false, so it gives true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
