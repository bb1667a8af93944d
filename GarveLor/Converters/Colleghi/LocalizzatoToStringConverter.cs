/*
 * Chooses between the localized located and not-located labels for a colleague, and every value
 * other than a boolean true, including null and non-bool values, shows not located.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using GarveLor.Localization;

namespace GarveLor.Converters.Colleghi
{
    public class LocalizzatoToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            var localizzato = TextResources.Colleghi_Localizzato;
            var nonLocalizzato = TextResources.Colleghi_NonLocalizzato;
            if (value == null)
            {
                return nonLocalizzato;
            }
            else
            {
                try
                {

                    // A value that is not a bool makes this cast throw, and the catch maps it to
                    // the not-located label so the binding still shows text.
                    return (bool)value ? localizzato : nonLocalizzato;
                }
                catch
                {

                    return nonLocalizzato;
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
