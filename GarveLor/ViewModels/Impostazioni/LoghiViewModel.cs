using System;
using System.IO;
using System.Threading.Tasks;
using CyroLio.ViewModelsBase;
using GarveLor.Localization;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Impostazioni
{
    /// <summary>
    /// The logo URL uses https when the sign-in found the host answering on SSL.
    /// </summary>
    public class LoghiViewModel : LoghiViewModelBase
    {
        private readonly Page _page;

        public LoghiViewModel(Page page) : base(MobileDAL.ConnettoreWeb.SslForzato)
        {
            _page = page;
        }

        /// <summary>
        /// Picks the logo from the gallery; the path is shown as the new icon. Cancel, or a file
        /// that cannot be read, gives (null, null), which the base ignores.
        /// </summary>
        protected override async Task<(String FileName, Byte[] Image)> ChooseImage()
        {
            try
            {
                var foto = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Medium
                });
                if (foto == null)
                {
                    return (null, null);
                }
                using (var stream = foto.GetStream())
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return (foto.Path, ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine(ex);
                await MostraMessaggio(TitoloErrore, MessaggioErroreGenerico);
                return (null, null);
            }
        }

        protected override async Task MostraMessaggio(String titolo, String testo)
        {
            await _page.DisplayAlert(titolo, testo, TextResources.Ok);
        }

        protected override String TitoloOttimo => TextResources.TitoloMessaggio_Ottimo;

        protected override String TitoloErrore => TextResources.TitoloMessaggio_Errore;

        protected override String MessaggioErroreGenerico => TextResources.Messaggio_ErroreGenerico;

        protected override String MessaggioSalvataggioRiuscito => TextResources.Messaggio_LoghiCaricati;
    }
}
