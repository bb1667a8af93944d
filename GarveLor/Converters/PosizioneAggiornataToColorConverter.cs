using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class PosizioneAggiornataToColorConverter : IValueConverter
    {
        /// <summary>
        /// Null or a non-bool value also shows red, as if the position were out of date.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A position older than the colleague's limit shows red.
            return value is bool b && b ? MaterialColors.Green.ToColor() : MaterialColors.Red.ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
