/*
 * Gives a ticket message its margin from the bool value, inverted for an operator: false gives a
 * wide left margin of 100, true a wide right margin of 100, with 10 on the other sides.
 */
using CyroLio;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{
    public class FromAziendaToMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isUtente = (bool)value;
            if (CostantiApp.Utente.IsOperatore) isUtente = !isUtente;
            return isUtente == false ? new Thickness(100, 10, 10, 10) : new Thickness(10, 10, 100, 10);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
