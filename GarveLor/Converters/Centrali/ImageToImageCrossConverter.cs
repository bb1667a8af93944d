using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Centrali
{
    public class ImageToImageCrossConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound image name becomes the platform's image path through App.ConvertImage;
            // the parameter, if any, is the folder.
            if (!(value is string file) || string.IsNullOrEmpty(file))
                return null;
            return App.ConvertImage(parameter as string, file);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
