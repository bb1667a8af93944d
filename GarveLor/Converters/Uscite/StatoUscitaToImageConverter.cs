/*
 * Chooses an icon from the "Uscite" folder through App.ConvertImage: state "E" or a null value
 * gives "uscita_attiva", and every other value gives "uscita_disattiva".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Uscite
{
    public class StatoUscitaToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            
            var stato = "";
            if (value == null)
            {
                return App.ConvertImage("Uscite", "uscita_attiva");
            }

            // The comparison is exact, so "e" or " E" gives the disattiva icon.
            if(value.ToString() == "E")
            {
                stato = "uscita_attiva";
            }
            else
            {
                stato = "uscita_disattiva";
            }

            return App.ConvertImage("Uscite", stato);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
