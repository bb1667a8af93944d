/*
 * Plays a video from a local file or a web URL in an Octane player, shows a status label while the
 * picture is not showing, and offers a toolbar button that saves the video. The constructor wires
 * the player and button events, and SetVideo must then be called to give the page a source and to
 * enable saving. Player state changes drive the label; on failure they also disable saving and
 * pass a local path to EliminaFile. The download handler gets the bytes from disk or the web,
 * saves them, and reports the result in a toast.
 */
using System;
using System.Diagnostics;
using System.IO;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Events;
using GarveLor.Helpers;
using CyroLio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Expand.UtilVideo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoPlayerOctanePage : ContentPage
    {
        /// <summary>
        /// Only SetVideo sets these fields, and both handlers read them, so until it runs _url is
        /// null and the download handler returns at once.
        /// </summary>
        private TipoVideoVisualizzato _tipoVideo;
        private string _url;
        private string _fileName;
        private bool _canDownload;

        public VideoPlayerOctanePage()
        {
            InitializeComponent();

            // On iOS the player is added to LayoutRelativo with constraints that fill the parent's
            // width and height.
            if (Device.RuntimePlatform == Device.iOS)
            {
                LayoutRelativo.Children.Add(NANI,
                    Constraint.Constant(0),
                    Constraint.Constant(0),
                    Constraint.RelativeToParent((parent) => { return parent.Width; }),
                    Constraint.RelativeToParent((parent) => { return parent.Height; })
                    );
            }

            NANI.FillMode = FillMode.ResizeAspect;
            NANI.PlayerStateChanged += NaniOnPlayerStateChanged;
            NANI.Failed += NaniOnFail;
            NANI.DisplayControls = true;
            NANI.AutoPlay = true;

            DownloadToolbarItem.Clicked += DownloadToolbarItem_Clicked;
            DownloadToolbarItem.IconImageSource = App.ConvertImage("Action", "action_salva");
            // Saving stays disabled until SetVideo sets it from canDownload.
            DownloadToolbarItem.IsEnabled = false;
        }

        public void SetVideo(string url, TipoVideoVisualizzato tipo, string fileName, bool canDownload)
        {
            _url = url;
            _tipoVideo = tipo;
            _fileName = fileName;
            _canDownload = canDownload;

            // Enabled before the source is assigned; a later Failed state turns it off again.
            DownloadToolbarItem.IsEnabled = _canDownload;

            // A tipo other than the two handled values leaves the player source unchanged.
            switch (tipo)
            {
                case TipoVideoVisualizzato.FileLocale:
                    NANI.Source = Octane.Xamarin.Forms.VideoPlayer.VideoSource.FromFile(url);
                    break;

                case TipoVideoVisualizzato.FileWeb:
                    NANI.Source = Octane.Xamarin.Forms.VideoPlayer.VideoSource.FromUri(url);
                    break;
            }
        }

        private void NaniOnFail(object sender, VideoPlayerErrorEventArgs e)
        {
            DebugHelper.WriteLine("ERRORE VIDEO A " + e?.Message);
        }


        private void NaniOnPlayerStateChanged(object sender, VideoPlayerStateChangedEventArgs videoPlayerStateChangedEventArgs)
        {
            DebugHelper.WriteLine("STATO VIDEO A " + videoPlayerStateChangedEventArgs?.CurrentState);

            // Null arguments are still logged, with empty state text, before this return.
            if (videoPlayerStateChangedEventArgs == null) return;

            switch (videoPlayerStateChangedEventArgs.CurrentState)
            {
                case PlayerState.Idle:
                    ImpostaStato("Dormiente", false);
                    break;

                case PlayerState.Preparing:
                    ImpostaStato("Loading...", false);
                    break;

                // Preparing and Prepared differ only in the number of dots in the label.
                case PlayerState.Prepared:
                    ImpostaStato("Loading..", false);
                    break;

                case PlayerState.Playing:
                    ImpostaStato("In riproduzione", true);
                    break;

                case PlayerState.Paused:
                    ImpostaStato("Pausa", true);
                    break;

                case PlayerState.Completed:
                    ImpostaStato("Caricato", true);
                    break;

                case PlayerState.Failed:
                    ImpostaStato("Errore media", false);
                    DownloadToolbarItem.IsEnabled = false;

                    // Only local files are passed to EliminaFile; web URLs are left alone.
                    if (_tipoVideo == TipoVideoVisualizzato.FileLocale && !string.IsNullOrWhiteSpace(_url))
                    {
                        CostantiApp.UnitOfWork.ProviderLocale.EliminaFile(_url);
                    }

                    break;
                default:
                    // Any state not listed here throws from inside the event handler.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Passing true hides the label, so it is hidden while playing, paused or completed, and
        /// shown otherwise; its text is updated either way.
        /// </summary>
        private void ImpostaStato(string stato, bool visualizzatoPlayer)
        {
            EtichettaStato.IsVisible = !visualizzatoPlayer;
            EtichettaStato.Text = stato;
        }

        private async void DownloadToolbarItem_Clicked(object sender, EventArgs e)
        {
            string risultatoDellOperazione;
            try
            {
                // This return and the one in the default case skip the toast, so the user sees no
                // message.
                if (_url == null || !_canDownload) return;

                byte[] fileData;
                switch (_tipoVideo)
                {
                    case TipoVideoVisualizzato.FileLocale:
                        fileData = File.ReadAllBytes(_url);
                        break;

                    case TipoVideoVisualizzato.FileWeb:
                        fileData = await MobileDAL.ConnettoreWeb.DownloadUrlData(_url);
                        break;

                    default:
                        return;
                }

                // The whole video is held in memory as a byte array before it is handed to the
                // platform storage service.
                var salvataggioRiuscito = await DependencyService.Get<IExternalStorage>().SaveVideo(_fileName, fileData);
                risultatoDellOperazione = CostantiApp.ResourceManager.GetString(salvataggioRiuscito ? "DownloadCompletato" : "DownloadFallito");
            }
            catch (Exception)
            {
                // Any failure, whether reading, downloading or saving, is turned into the
                // DownloadFallito message; execution breaks here only when a debugger is attached.
                if (Debugger.IsAttached) Debugger.Break();

                risultatoDellOperazione = CostantiApp.ResourceManager.GetString("DownloadFallito");
            }

            Acr.UserDialogs.UserDialogs.Instance.Toast(risultatoDellOperazione, TimeSpan.FromSeconds(3));
        }
    }
}
