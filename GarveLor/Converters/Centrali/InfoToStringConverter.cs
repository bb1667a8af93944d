/*
 * Turns any bound value into display text and substitutes the localized not-available string when
 * the value is null or its text is empty.
 */
using GarveLor.Localization;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Centrali
{
    public class InfoToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // Null and strings pass through as they are; any other object uses its ToString, and
            // an empty result there also falls back.
            var value_str = value == null || value is string ? (string)value : value.ToString();
            if (!string.IsNullOrEmpty(value_str))
            {
                return value_str;
            }
            else
            {
                return TextResources.NonDisponibile;
            }
            

        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {

            throw new NotImplementedException();
        }
        #endregion
    }
}
