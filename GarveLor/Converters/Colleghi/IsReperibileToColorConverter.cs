using ColorConverters;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Colleghi
{
    public class IsReperibileToColorConverter : IValueConverter
    {
        /// <summary>
        /// Null or a non-bool value counts as not on call and shows red.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Pairs with IsReperibileToStringConverter, whose text shows only when true.
            return value is bool reperibile && reperibile ? MaterialColors.Green.ToColor() : MaterialColors.Red.ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
