using ColorConverters;
using GarveLor.Statics;
using ModelProject;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Eventi
{
    public class TipoEventoToColorConverter : IValueConverter
    {
        /// <summary>
        /// The parameter only asks for a transparent background; the colour itself comes from the
        /// value. Parsing ignores case, so "allarme" gives red just as Allarme does.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Like CentraleToColorConverter: with a parameter the round image's background stays
            // transparent on Android and iOS.
            if (parameter != null && !App.ForceSquareImages)
            {
                // ForceSquareImages, checked above, keeps the colour; on other platforms only
                // UseRoundImages makes the background transparent.
                if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS || App.UseRoundImages)
                {
                    return Color.Transparent;
                }
            }

            // TipoEvento holds a TipoAllarmeEvento, by name or number; anything else is gray.
            if (!Enum.TryParse(value?.ToString(), true, out TipoAllarmeEvento tipo))
                return MaterialColors.Gray.ToColor();

            // A number parses even when it names no member, e.g. "99", and then falls to the gray
            // default.
            switch (tipo)
            {
                case TipoAllarmeEvento.Allarme:
                    return MaterialColors.Red.ToColor();
                case TipoAllarmeEvento.AllarmeRapina:
                    return MaterialColors.DarkRed.ToColor();
                case TipoAllarmeEvento.Manomissione:
                    return MaterialColors.Orange.ToColor();
                case TipoAllarmeEvento.Ripristino:
                    return MaterialColors.Green.ToColor();
                case TipoAllarmeEvento.Inserimento:
                    return MaterialColors.Blue.ToColor();
                case TipoAllarmeEvento.Disinserimento:
                    return MaterialColors.LightBlue.ToColor();
                case TipoAllarmeEvento.Segnalazione:
                    return MaterialColors.DarkYellow.ToColor();
                case TipoAllarmeEvento.Permanenza:
                    return MaterialColors.Purple.ToColor();
                default:
                    return MaterialColors.Gray.ToColor();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
