/*
 * Picks the ticket message text color from the bool value, inverted for an operator: false gives
 * white, over the red bubble from FromAziendaToColorConverter, and true gives black.
 */
using CyroLio;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{
    class FromAziendaToTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isUtente = (bool)value;
            if (CostantiApp.Utente.IsOperatore) isUtente = !isUtente;
            return isUtente == false ? Color.White : Color.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
                throw new NotImplementedException();
        }
    }
}
