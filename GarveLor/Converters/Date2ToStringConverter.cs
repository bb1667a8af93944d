/*
 * Formats a nullable DateTime binding value as text, using the "G" standard format or a format
 * string passed as the converter parameter; null yields TextResources.NonDisponibile.
 */
using System;
using System.Globalization;
using GarveLor.Localization;
using GarveLor.Services;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class Date2ToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime? dateValue = (DateTime?)value;

            if (!dateValue.HasValue)
            {
                return TextResources.NonDisponibile;
            }

            var stringFormat = "G";
            if (parameter != null)
            {
                // A non-string parameter is ignored and "G" stays in effect.
                if (parameter is string paramString)
                {
                    // Got a new format
                    stringFormat = paramString;
                }
            }
            // Formatting uses the culture returned by the ILocalize dependency service and ignores
            // the culture argument of Convert.
            return dateValue.Value.ToString(stringFormat, DependencyService.Get<ILocalize>().GetCurrentCultureInfo());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
