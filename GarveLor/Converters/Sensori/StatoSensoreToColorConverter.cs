/*
 * Maps a sensor state, read as the string form of the binding value, to a MaterialColors color. A
 * non-null converter parameter marks a context where Android, iOS or App.UseRoundImages return
 * Transparent before the state is read, unless App.ForceSquareImages is set. Here the parameter is
 * never used as an opacity.
 */
using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Sensori
{
    public class StatoSensoreToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null && !App.ForceSquareImages)
            {
                // Parametro che indica MenuAttivita: se Android o iOS visualizza il colore di background trasparente
                // altrimenti colora il background:
                if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS ||
                    App.UseRoundImages)
                {
                    return Color.Transparent;
                }
            }

            // A null state gives green, the same color as "R".
            if (value == null)
            {
                return MaterialColors.Green.ToColor();
            }

            // Matching is exact and case-sensitive, so "o" or an empty string falls to the
            // default.
            switch (value.ToString())
            {
                case "O":
                    return MaterialColors.Yellow.ToColor();

                case "R":
                    return MaterialColors.Green.ToColor();

                case "S":
                case "X":
                    return MaterialColors.Gray.ToColor();

                case "T":
                    return MaterialColors.Orange.ToColor();

                case "G":
                    return MaterialColors.DarkRed.ToColor();

                case "U":
                    return MaterialColors.Blue.ToColor();

                case "L":
                    return MaterialColors.Purple.ToColor();

                // Every unlisted state, including any other letter, is shown in red.
                default:
                    return MaterialColors.Red.ToColor();

            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
