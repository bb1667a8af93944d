/*
 * Turns an int binding value into true when it is at least a threshold, which is 1 by default or
 * parsed from a string parameter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters
{
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var intValue = (int)value;
                var paramInt = 1;

                if (parameter is string paramString)
                {
                    try
                    {
                        // An unparsable parameter such as "abc" leaves the threshold at 1, so a
                        // value of 3 still gives true.
                        paramInt = int.Parse(paramString);
                    }
                    catch (Exception)
                    {
                    }
                }

                return intValue >= paramInt;
            }
            catch (Exception)
            {
                // A null or non-int value fails the unboxing cast and ends here as false.
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
