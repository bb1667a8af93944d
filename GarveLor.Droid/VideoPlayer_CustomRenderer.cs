using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarveLor.Pages.Expand.UtilVideo;
using Plugin.CurrentActivity;
using GarveLor;
using SignaturePad.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static GarveLor.Droid.VideoPlayer_CustomRenderer;

[assembly: ExportRenderer(typeof(VideoPlayerView), typeof(GarveLor.Droid.VideoPlayer_CustomRenderer))]
namespace GarveLor.Droid
{
    /// <summary>
    /// Renders VideoPlayerView by inflating the video_view layout. If playback fails, it offers to
    /// open the same URL in another app.
    /// </summary>
    public class VideoPlayer_CustomRenderer : ViewRenderer
    {

        private VideoView _videoView;
        private Android.Widget.Button playButton;
        private Android.Views.View view;
        private string _url;
        private int width;
        private int height;
        public VideoPlayer_CustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
                return;

            var videoPlayer = (VideoPlayerView)e.NewElement;
            // The VideoView is disposed when the element raises OnDistruzione, so its lifetime
            // follows the Forms element.
            videoPlayer.OnDistruzione += VideoPlayerOnDistruzione;
             
            _url = videoPlayer.Url;
            // The layout is inflated without attaching and then added explicitly, so the
            // FindViewById calls below search this renderer's own children.
            view = (((Activity)Context)).LayoutInflater.Inflate(Resource.Layout.video_view, this, false);
            AddView(view);
            _videoView = FindViewById<VideoView>(Resource.Id.videoView);
            playButton = FindViewById<Android.Widget.Button>(Resource.Id.playButton);
            playButton.SetBackgroundColor(Android.Graphics.Color.Gray);

            Android.Net.Uri videoUri = Android.Net.Uri.Parse(_url);
            _videoView.SetVideoURI(videoUri);

            _videoView.SystemUiVisibilityChange += VideoViewOnSystemUiVisibilityChange;
            playButton.Click += PlayVideo;

            _videoView.Error += VideoViewOnError;
        }

        private void VideoPlayerOnDistruzione()
        {
            try
            {
                // Any exception from Dispose is only written to the console, so teardown of the
                // element always continues.
                _videoView.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void VideoViewOnSystemUiVisibilityChange(object sender, Android.Views.View.SystemUiVisibilityChangeEventArgs visibility)
        {
            bool muta = visibility.Visibility == StatusBarVisibility.Visible ? false : true;
        }

        /// <summary>
        /// This is async void because it is an event handler. The What and Extra codes and the URL
        /// go to App Center before the user is asked anything.
        /// </summary>
        private async void VideoViewOnError(object sender, MediaPlayer.ErrorEventArgs errorEventArgs)
        {
            Dictionary<string, string> proprieta = new Dictionary<string, string>();
            proprieta.Add("Errore-What", errorEventArgs.What.ToString());
            proprieta.Add("Errore-Extra", errorEventArgs.Extra.ToString());
            proprieta.Add("Errore-Uri", _url);
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("VideoPlayer", proprieta);


            Toast.MakeText(Context, "Errore nella riproduzione del Video", ToastLength.Short).Show();
            Show_Dialog_Inner dialogo = new Show_Dialog_Inner(Context);
            // Only a YES answer opens the video externally. Any other result leaves the view as it
            // is.
            if (await dialogo.ShowDialog("Errore", "Questo telefono attualmente non permette la riproduzione diretta crittografata del video,si desidera scaricarlo per riprodurlo localmente?", true, false, Show_Dialog_Inner.MessageResult.YES, Show_Dialog_Inner.MessageResult.NO, Show_Dialog_Inner.MessageResult.NONE, 16843605) == Show_Dialog_Inner.MessageResult.YES)
            {
                OpenVideo();

            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            width = r - l;
            height = b - t;
            // In portrait the video fills the whole area. In landscape the bottom 150 px go to the
            // play button; for example, with a height of 1080 the video spans 0–930 and the button
            // spans 930–1080.
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                view.Layout(0, 0, width, height);
                _videoView.Layout(0, 0, width, height);
                _videoView.Holder.SetFixedSize(width, height);
            }
            else
            {
                view.Layout(0, 0, width, height);
                _videoView.Layout(0, 0, width, height - 150);
                _videoView.Holder.SetFixedSize(width, height - 150);
                playButton.Layout(0, height - 150, width, height);
            }
        }
        protected override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // In landscape the status bar is hidden through StatusBarHelper.DecorView, and it is
            // shown again in portrait.
            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                StatusBarHelper.DecorView.SystemUiVisibility = StatusBarVisibility.Hidden;
            }
            else
            {
                StatusBarHelper.DecorView.SystemUiVisibility = StatusBarVisibility.Visible;
            }
        }

        protected override void OnVisibilityChanged(Android.Views.View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
        }

        private void PlayVideo(object sender, EventArgs arg)
        {
            // Context must be an Activity. The as-cast yields null otherwise, and the call on the
            // next line would then fail.
            var activity = this.Context as Activity;

            activity.RunOnUiThread(_videoView.Start);
        }

        private void OpenVideo()
        {
            var activity = this.Context as Activity;
            // OpenAppGeneric_Droid is given the original URL on the UI thread.
            activity.RunOnUiThread(() =>
            {
                OpenAppGeneric_Droid apriApp = new OpenAppGeneric_Droid();
                apriApp.OpenApp(_url);

            });
        }
    }
}
