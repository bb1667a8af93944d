/*
 * Maps a numeric control-unit type to an image in the Impianti folder whose file name is impianto_
 * followed by a type word. Codes 1 to 10 each have their own word, and anything else uses the
 * generic image, the same one as code 6. The image lookup itself is left to App.ConvertImage, so
 * this converter only builds the folder and file names.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Centrali
{
    public class TipoCentraleToImageConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {

            // A null value, or a boxed value of another numeric type such as a long, throws here
            // rather than falling to the default case.
            var _tipo = (int)value;
            var _image = "";

            switch (_tipo)
            {
                case 1:
                    {
                        _image = "prova";
                    }
                    break;

                case 2:
                    {
                        _image = "scuola";
                    }
                    break;

                case 3:
                    {
                        _image = "azienda";
                    }
                    break;

                case 4:
                    {
                        _image = "negozio";
                    }
                    break;

                case 5:
                    {
                        _image = "servizio";
                    }
                    break;

                case 6:
                    {
                        _image = "generico";
                    }
                    break;

                case 7:
                    {
                        _image = "ristorante";
                    }
                    break;

                case 8:
                    {
                        _image = "banca";
                    }
                    break;

                case 9:
                    {
                        _image = "pubblico";
                    }
                    break;

                case 10:
                    {
                        _image = "importante";
                    }
                    break;

                // Unknown codes, including 0 and negatives, fall back to generico, so for example
                // 11 yields impianto_generico.
                default:
                    {
                        _image = "generico";
                    }
                    break;
            }


            // For example, a value of 4 produces the file impianto_negozio in the folder Impianti.
            return App.ConvertImage(folder: "Impianti",
                                            file: $"impianto_{_image}");

        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {

            throw new NotImplementedException();
        }


        #endregion

    }
}
