/*
 * Colors a ticket message bubble. The bool binding value is inverted when the current user is an
 * operator; a resulting false gives red and true gives light gray.
 */
using ColorConverters;
using GarveLor.Statics;
using CyroLio;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{
    class FromAziendaToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value makes this cast throw.
            var isUtente = (bool)value;
            if (CostantiApp.Utente.IsOperatore) isUtente = !isUtente;
            return isUtente == false ? MaterialColors.Red.ToColor() : MaterialColors.LightGray.ToColor();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
