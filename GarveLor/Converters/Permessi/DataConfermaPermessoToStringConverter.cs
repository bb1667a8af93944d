/*
 * Shows a nullable DateTime confirmation date with the "G" format in the culture from the
 * ILocalize dependency service, or TextResources.NonConfermato when the value is null.
 */
using GarveLor.Localization;
using GarveLor.Services;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Permessi
{
    public class DataConfermaPermessoToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is neither null nor a boxed DateTime makes this cast throw.
            DateTime? dateValue = (DateTime?)value;

            if (!dateValue.HasValue)
            {
                return TextResources.NonConfermato;
            }

            return dateValue.Value.ToString("G", DependencyService.Get<ILocalize>().GetCurrentCultureInfo());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
