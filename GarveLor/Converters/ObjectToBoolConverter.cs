using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class ObjectToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Whitespace-only text still gives true, since only null and empty are checked.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True for any value; a string also needs some text.
            if (value is string testo)
                return !string.IsNullOrEmpty(testo);
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
