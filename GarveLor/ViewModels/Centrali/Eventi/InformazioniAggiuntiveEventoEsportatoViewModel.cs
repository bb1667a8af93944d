/*
 * Opens the attachment of an event's additional-information entry according to its kind. Generic
 * links go to an external app through a dependency service, images go to a photo browser, and
 * videos go to an in-app player page. On the download route, the player page is pushed first and
 * the video is then fetched to a local path through CostantiApp.UnitOfWork and played from that
 * file. A three-second guard on video taps stops repeated presses from starting several
 * procedures.
 */
using GarveLor.Helpers;
using GarveLor.Pages.Expand.UtilVideo;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali.Eventi;
using CyroLio.ViewModelsBase.Intereventi;
using Stormlion.PhotoBrowser;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali.Eventi
{
    public class InformazioniAggiuntiveEventoEsportatoViewModel : InformazioniAggiuntiveEventoEsportatoViewModelBase
    {
        private readonly Page _page;

        /// <summary>
        /// Chooses between downloading a video before playback and streaming it straight from Url.
        /// </summary>
        private bool ScaricaVideo = true;

        /// <summary>
        /// Time of the last accepted video tap; MinValue lets the very first tap through.
        /// </summary>
        private DateTime _ultimaPressione = DateTime.MinValue;

        public InformazioniAggiuntiveEventoEsportatoViewModel(Page page, ModelProject.InformazioniAggiuntiveEventoEsportato info)
             : base(info)
        {
            _page = page;
        }

        public override void ApriUrlGenerico(bool preferisciDownload = false)
        {
            // preferisciDownload true picks UrlDownload instead of Url.
            var urlScelto = preferisciDownload ? UrlDownload : Url;

            DependencyService.Get<IOpenAppGeneric>().OpenApp(urlScelto);
        }

        public override void ApriUrlImmagine()
        {
            // Any exception while building or showing the browser is caught and ignored, so a
            // failure leaves the current screen as it is.
            try
            {
                var photoBrowser = new PhotoBrowser()
                {
                    Photos = new List<Photo>() { new Photo() { URL = Url, Title = Titolo } }
                };

                photoBrowser.Show();
            }
            catch (Exception)
            {
            }
        }

        public override void ApriUrlVideo()
        {
            // A tap within three seconds of the last accepted one is dropped; taps at second 0 and
            // second 2 start only one procedure, while a tap at second 4 starts another.
            if (_ultimaPressione > DateTime.Now.AddSeconds(-3))
            {
                return;
            }
            _ultimaPressione = DateTime.Now;

            if (ScaricaVideo)
            {
                // The task is not awaited, so ApriUrlVideo returns while the push and download go
                // on.
                EseguiProceduraDownloadVideo();
                return;
            }

            var page = new VideoPlayerOctanePage()
            {
                Title = Titolo
            };

            // SetVideo is called right after the push is started and streams Url directly as a web
            // file.
            _page.Navigation.PushAsync(page);
            page.SetVideo(Url, TipoVideoVisualizzato.FileWeb, NomeFileOriginale, true);
        }

        public override void DownloadUrl()
        {
        }
        
        protected override string GetAdditionalUrlParameter()
        {
            // Only Android requests carry the size-limit query suffix; every other platform gets
            // an empty string.
            if (Device.RuntimePlatform != Device.Android)
                return "";

            return "?limitMb=30";
        }

        private async Task EseguiProceduraDownloadVideo()
        {
            var page = new VideoPlayerOctanePage()
            {
                Title = Titolo
            };
            // Pushing first shows the player while OttieniPercorsoLocale resolves the file.
            await _page.Navigation.PushAsync(page);

            var percorsoVideo = await CostantiApp.UnitOfWork.OttieniPercorsoLocale(IdRiferimentoAggiuntivo, Url, NomeFileOriginale);

            // A null path means the content could not be obtained. The empty player is popped
            // before the error alert, so the user lands back on the previous page.
            if(percorsoVideo != null)
            {
                page.SetVideo(percorsoVideo, TipoVideoVisualizzato.FileLocale, NomeFileOriginale, true);
            }
            else
            {
                await _page.Navigation.PopAsync();
                await _page.DisplayAlert(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), "Impossibile ottenere il contenuto dal server", "OK");
            }
        }
    }
}
