using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Centrali
{
    public class IsTestToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a panel in test mode shows the mark.
            if (value is bool testMode && testMode)
                return App.ConvertImage("", "icon_test");
            // Not in test, null or a non-bool value returns null, so no image shows.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
