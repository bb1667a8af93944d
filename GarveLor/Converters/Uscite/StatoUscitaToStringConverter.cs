using GarveLor.Localization;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Uscite
{
    public class StatoUscitaToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // As StatoUscitaToImageConverter: null and "E" are active.
            if (value == null || value.ToString() == "E")
                return TextResources.Uscita_Attiva;
            // Every value except null or exactly "E" reads as inactive; the check is
            // case-sensitive.
            return TextResources.Uscita_Disattiva;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
