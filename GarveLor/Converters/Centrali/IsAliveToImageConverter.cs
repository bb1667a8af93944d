using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Centrali
{
    public class IsAliveToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a panel that is not alive shows the mark.
            if (value is bool isAlive && !isAlive)
                return App.ConvertImage("", "icon_notalive");
            // Alive, null or a non-bool value returns null, so no image shows.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
