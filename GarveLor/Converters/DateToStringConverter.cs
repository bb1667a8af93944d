/*
 * Formats a nullable DateTime binding value with the "G" standard format in the culture from the
 * ILocalize dependency service; null shows TextResources.MaiTrasmesso.
 */
using System;
using System.Globalization;
using GarveLor.Localization;
using GarveLor.Services;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class DateToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value other than null or a boxed DateTime makes this cast throw
            // InvalidCastException.
            DateTime? dateValue = (DateTime?)value;

            if (!dateValue.HasValue)
            {
                return TextResources.MaiTrasmesso;
            }

            return dateValue.Value.ToString("G", DependencyService.Get<ILocalize>().GetCurrentCultureInfo());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
