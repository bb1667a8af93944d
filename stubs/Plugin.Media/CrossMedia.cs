// Stand-in for Xam.Plugin.Media: there is no camera or gallery here, so taking or picking a photo
// asks the user, through Xamarin.Forms' DisplayPromptAsync, for the path of an image file and
// returns that file as it is (no resizing, cropping or album copy); cancel or an empty answer
// gives null, as when the user backs out. A path with no file fails when the stream is opened.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using StandIn;
using Xamarin.Forms;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Media();

        private class Media : IMedia
        {
            public bool IsCameraAvailable => true;

            public bool IsTakePhotoSupported => true;

            public Task<bool> Initialize()
            {
                return Task.FromResult(true);
            }

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
            {
                return ChiediFile("Fotocamera");
            }

            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
            {
                return ChiediFile("Galleria");
            }

            private static async Task<MediaFile> ChiediFile(string titolo)
            {
                var percorso = await PromptPagina.Chiedi(titolo, "Percorso del file immagine", null, null, null, Keyboard.Default);
                if (string.IsNullOrWhiteSpace(percorso))
                {
                    return null;
                }
                return new MediaFile(percorso);
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public enum PhotoSize
    {
        Medium,
        Large
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public bool AllowCropping { get; set; }
        public bool SaveToAlbum { get; set; }
        public string Directory { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
