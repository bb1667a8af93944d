using System;
using System.Globalization;
using Xamarin.Forms;
using GarveLor.Localization;

namespace GarveLor.Converters
{
    public class BoolToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any non-bool value shows No, the same as false.
            return value is bool b && b ? TextResources.Si : TextResources.No;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
