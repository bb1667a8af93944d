/*
 * Aligns a ticket message using the same operator inversion as the other FromAziendaTo converters:
 * after inversion, false aligns to the end and true to the start.
 */
using CyroLio;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Ticket
{

    public class FromAziendaToHorizontalOptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isUtente = (bool)value;
            if (CostantiApp.Utente.IsOperatore) isUtente = !isUtente;
            return isUtente == false ? LayoutOptions.End : LayoutOptions.Start;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
