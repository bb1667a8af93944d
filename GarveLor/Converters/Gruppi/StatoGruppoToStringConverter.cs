using GarveLor.Localization;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Gruppi
{
    public class StatoGruppoToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // As StatoGruppoToImageConverter: null and "R" are disarmed.
            if (value == null || value.ToString() == "R")
                return TextResources.Gruppo_Disinserito;
            // Every value other than null or exactly "R" reads as armed; the test is
            // case-sensitive.
            return TextResources.Gruppo_Inserito;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
