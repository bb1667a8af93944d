using ModelProject;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Eventi
{
    public class ImmagineMultimediaToImmagineConverter : IValueConverter
    {
        /// <summary>
        /// The binding gives the whole event, since the mark depends on HasDatiMultimediali.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The small mark of an event that carries photos or videos.
            if (value is StoricoEventoEsportato evento && evento.HasDatiMultimediali)
                return App.ConvertImage("", "multimedia");
            // Events without media, and any other value, get no image.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
