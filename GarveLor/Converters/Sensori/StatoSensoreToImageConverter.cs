using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Sensori
{
    public class StatoSensoreToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Codes as in StatoSensoreToColorConverter; null counts as restored and any unlisted
            // code shows the alarm image.
            var _image = "sensore_allarme";
            // Starting from the alarm image makes a default case unneeded; the match is
            // case-sensitive, so "o" also shows the alarm.
            switch (value?.ToString() ?? "R")
            {
                case "O":
                    _image = "sensore_aperto";
                    break;
                case "R":
                    _image = "sensore_ripristinato";
                    break;
                // Both S and X mean excluded for display.
                case "S":
                case "X":
                    _image = "sensore_escluso";
                    break;
                case "T":
                    _image = "sensore_manomesso";
                    break;
            }

            return App.ConvertImage("Sensori", _image);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
