using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class Base64ToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Text that is not valid Base64 throws FormatException here, not later when the image
        /// loads.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty text gives no image.
            if (!(value is string base64) || string.IsNullOrEmpty(base64))
                return null;
            var bytes = System.Convert.FromBase64String(base64);
            // The factory may run more than once, so each call opens a fresh stream over the same
            // bytes.
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
