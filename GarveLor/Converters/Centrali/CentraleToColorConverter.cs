/*
 * Picks a status colour for a control unit bound as either a CentraleEsportata or a
 * CentraleListItem: grey when frozen, green when its contract is active, red otherwise. Both model
 * types are reduced to the same two flags, so one decision path serves both. A non-null converter
 * parameter asks for a transparent colour instead, for rounded images, unless square images are
 * forced.
 */
using ColorConverters;
using ModelProject;
using GarveLor.Statics;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarveLor.Converters.Centrali
{
    public class CentraleToColorConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            if (value == null)
            {
                // A null binding value gets the plain Xamarin grey rather than the palette grey
                // used below for frozen units.
                return Color.Gray;
            }
            else
            {
                //va bene comunque smussati solo se richiesto
                if (parameter != null && !App.ForceSquareImages)
                {
                    if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS ||App.UseRoundImages)
                    {
                        return Color.Transparent;
                    }
                    
                }

                (bool IsCongelata, bool IsContrattoAttivo) _centraleInfo = (false,false);

                CentraleEsportata centrale1 = value as CentraleEsportata;
                CentraleListItem centrale2 = value as CentraleListItem;

                // A value of any other type leaves both flags false and so ends up red.
                if (centrale1 == null)
                {
                    if (centrale2 != null)
                    {
                        _centraleInfo = (centrale2.IsCongelata, centrale2.IsContrattoAttivo);
                    }
                }
                else
                {
                    _centraleInfo = (centrale1.IsCongelata, centrale1.IsContrattoAttivo);
                }
 


                // Frozen wins over the contract state, so a frozen unit with an active contract is
                // still grey.
                if (_centraleInfo.IsCongelata)
                {
                    return MaterialColors.Gray.ToColor();
                }
                else
                {
                    if (_centraleInfo.IsContrattoAttivo)
                        return MaterialColors.Green.ToColor();
                    else
                        return MaterialColors.Red.ToColor();
                }
            }
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {

            throw new NotImplementedException();
        }
        #endregion
    }
}
