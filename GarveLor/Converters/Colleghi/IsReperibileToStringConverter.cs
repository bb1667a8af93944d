/*
 * Shows the localized on-call label only when the bound value is true, while null, false or a
 * non-bool value give an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using GarveLor.Localization;

namespace GarveLor.Converters.Colleghi
{
    public class IsReperibileToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            var reperibile = TextResources.Colleghi_Reperibile;
            var reperibile_null = "";
            if (value == null)
            {
                return reperibile_null;
            }
            else
            {
                try
                {

                    // The cast throws for a non-bool value such as a string, and the catch turns
                    // that into the empty result instead of a binding error.
                    return (bool)value ? reperibile : reperibile_null;
                }
                catch
                {

                    return reperibile_null;
                }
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
