/*
 * Maps a sensor state, read as the string form of the binding value, to a localized label from
 * App.LocationDictionary. It uses the same state letters as StatoSensoreToColorConverter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Sensori
{
    public class StatoSensoreToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gets the same "Sensore_Ripristinato" label as state "R".
            if (value == null)
            {
                return App.LocationDictionary.GetString("Sensore_Ripristinato");
            }

            // The comparison is exact and case-sensitive, and "S" and "X" share one key. A state
            // added here but not in StatoSensoreToColorConverter keeps that converter's red
            // default.
            switch (value.ToString())
            {
                case "O":
                    return App.LocationDictionary.GetString("Sensore_Aperto");

                case "R":
                    return App.LocationDictionary.GetString("Sensore_Ripristinato");

                case "S":
                case "X":
                    return App.LocationDictionary.GetString("Sensore_Escluso");

                case "T":
                    return App.LocationDictionary.GetString("Sensore_Manomesso");

                case "G":
                    return App.LocationDictionary.GetString("Sensore_Guasto");

                case "U":
                    return App.LocationDictionary.GetString("Sensore_Sbloccato");

                case "L":
                    return App.LocationDictionary.GetString("Sensore_Bloccato");

                // Any other string, including a lowercase letter or an empty string, gets the
                // "Sensore_Allarme" label.
                default:
                    return App.LocationDictionary.GetString("Sensore_Allarme");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
