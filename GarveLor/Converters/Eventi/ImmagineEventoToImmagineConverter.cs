using CyroLio.ViewModelsBase.Centrali.Eventi;
using ModelProject;
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace GarveLor.Converters.Eventi
{
    public class ImmagineEventoToImmagineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Accepts the list's StoricoEventoEsportato or the page's EventoViewModelBase; the
            // event's PathImm names its image, and an event without one shows the generic image.
            string pathImm = (value as StoricoEventoEsportato)?.PathImm ?? (value as EventoViewModelBase)?.PathImm;
            if (string.IsNullOrEmpty(pathImm))
                return App.ConvertImage("", "generico");
            return App.ConvertImage("", Path.GetFileNameWithoutExtension(pathImm));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
