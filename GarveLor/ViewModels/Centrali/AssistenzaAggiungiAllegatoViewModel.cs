/*
 * A view model that lets the user attach an image to a support request, either by taking a photo
 * with the camera or by picking one from the gallery. The attachment collection comes from the
 * caller and is handed straight to the base class. Each chosen image is read fully into memory and
 * stored as a Base64 string in inherited properties, together with its file name and extension.
 * `Source` exposes the image path for binding. Alerts and back navigation both go through the page
 * given at construction.
 */
using ModelProject;
using Plugin.Media;
using Plugin.Media.Abstractions;
using GarveLor.Localization;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali
{
    public class AssistenzaAggiungiAllegatoViewModel : AssistenzaAggiungiAllegatoViewModelBase
    {
        /// <summary>
        /// The page that hosts this view model; it is used both for alerts and to pop itself off
        /// its own navigation stack.
        /// </summary>
        private readonly Page _page;
        private string _source;

        public AssistenzaAggiungiAllegatoViewModel(Page page, ObservableCollection<AllegatoTicketEsportato> allegati)
            : base(allegati)
        {
            _page = page;
        }

        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Returning early on an equal value stops a `PropertyChanged` event from firing
                // when nothing changed.
                if (_source == value)
                {
                    return;
                }
                _source = value;
                RaisePropertyChanged(() => Source);
            }
        }

        public string OkIcon
        {
            get
            {
                // The icon path is resolved again through `App.ConvertImage` on every read and is
                // never cached.
                return App.ConvertImage("Action", "action_ok");
            }
        }

        public string CameraIcon
        {
            get
            {
                return App.ConvertImage("Action", "action_camera");
            }
        }

        public string BrowseIcon
        {
            get
            {
                return App.ConvertImage("Action", "action_browse");
            }
        }

        protected override async Task Indietro()
        {
            await _page.Navigation.PopAsync();
        }

        protected override async Task TakePhoto()
        {
            try
            {
                // `Initialize` has to run before the camera capability flags are read, or they may
                // not be populated yet.
                await CrossMedia.Current.Initialize();

                // If there is no camera or capture is not supported, a localized alert is shown
                // and the method returns without touching the attachment fields.
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_NoCamera"), CostantiApp.ResourceManager.GetString("Messaggio_NoCamera"));

                    return;
                }

                var fotoScattata = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    AllowCropping = true,
                    SaveToAlbum = true,
                    Directory = "TorleRix",
                    PhotoSize = PhotoSize.Large,
                    CompressionQuality = 92
                });
                // A null result, for example when the user cancels, leaves the previously chosen
                // attachment values as they were.
                if (fotoScattata == null)
                {
                    return;
                }
                // The media stream is copied into a `MemoryStream` so that the whole image is
                // available as one byte array for Base64 encoding.
                var stream = fotoScattata.GetStream();
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);

                    Base64 = Convert.ToBase64String(ms.ToArray());
                }
                Source = fotoScattata.Path;
                // The file name is the last '/' segment of the path, and the extension is '.' plus
                // the text after the last '.'. For example, ".../IMG_1.jpg" gives "IMG_1.jpg" and
                // ".jpg". A name with no dot, such as "photo", gives ".photo".
                FileNameOriginale = fotoScattata.Path.Split('/').Last();
                Estensione = "." + FileNameOriginale.Split('.').Last();
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown as a generic error. Fields already assigned
                // before the exception keep their new values.
                DebugHelper.WriteLine(ex);
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
            }
        }

        protected override async Task PickPhoto()
        {
            try
            {
                // Unlike `TakePhoto`, no availability check runs first, and the picked image is
                // requested at medium size instead of large.
                var fotoDaGalleria = await CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium
                });
                if (fotoDaGalleria == null)
                {
                    return;
                }
                var stream = fotoDaGalleria.GetStream();
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);

                    Base64 = Convert.ToBase64String(ms.ToArray());
                }
                Source = fotoDaGalleria.Path;
                FileNameOriginale = fotoDaGalleria.Path.Split('/').Last();
                Estensione = "." + FileNameOriginale.Split('.').Last();
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine(ex);
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
            }
        }

        protected async override Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }
    }
}
