/*
 * Picks a group's state image from the Gruppi folder: a value whose text is exactly R gets the
 * disinserimento image, and any other non-null value gets the inserimento one.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Gruppi
{
    public class StatoGruppoToImageConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            var _image = "";
            if (value != null)
            {
                // The comparison is case-sensitive, so a lowercase r gets the inserimento image.
                _image = value.ToString() == "R" ? "gruppo_disinserimento" : "gruppo_inserimento";
            }
            else
            {
                // A missing state shows the same image as R.
                _image = "gruppo_disinserimento";
            }

            return App.ConvertImage(folder: "Gruppi",
                                            file: _image);
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {

            throw new NotImplementedException();
        }


        #endregion

    }
}
