/*
 * Picks a color for a TicketEnumerazioni.StatoIntervento value. A non-null converter parameter
 * selects round-image handling, where Android, iOS or App.UseRoundImages give Transparent, unless
 * App.ForceSquareImages is set; otherwise the state's ColorGetter color is used. A parameter that
 * parses as a number from 0 to 1 also scales the alpha.
 */
using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Interventi
{
    public class StatoInterventoToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stato = (TicketEnumerazioni.StatoIntervento)value;
            Color c;
            if (parameter == null || App.ForceSquareImages)
            {
                // Parametro che indica Immagine Squadrata Normale:
                c = ColorGetter.GetColor(stato).ToColor();
            }
            else
            {
                if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS ||
                    App.UseRoundImages)
                {
                    // Immagine Tonda:
                    c = Color.Transparent;
                }
                else
                {
                    // Immagine Squadrata Normale:
                    c = ColorGetter.GetColor(stato).ToColor();
                }
            }

            // Example: parameter "0.5" on Android gives Transparent, which stays transparent after
            // scaling; on another platform without UseRoundImages it gives the state color at half
            // alpha.
            if (parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
            {
                if (d >= 0 && d <= 1) c = c.MultiplyAlpha(d);
            }

            return c;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            throw new NotImplementedException();
        }
    }
}
