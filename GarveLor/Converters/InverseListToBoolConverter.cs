/*
 * Turns a bound collection into a flag that is true when it has no items, which the
 * nearby-interventions page uses to show its message label.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class InverseListToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Only the first item is probed with one MoveNext, so a long list is never walked.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True when the list is null or empty, the opposite of ListToBoolConverter.
            return !(value is IEnumerable lista && lista.GetEnumerator().MoveNext());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
