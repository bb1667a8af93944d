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
            var _desiderato = TextResources.Colleghi_Localizzato;
            var _non_desiderato = TextResources.Colleghi_NonLocalizzato;
            // Null counts as not located, so the label always shows one of the two texts.
            if (value == null)
            {
                return _non_desiderato;
            }
            else
            {
                try
                {

                    // A value that is not a bool makes the cast throw and falls back to the
                    // not-located text.
                    return (bool)value ? _desiderato : _non_desiderato;
                }
                catch
                {

                    return _non_desiderato;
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
