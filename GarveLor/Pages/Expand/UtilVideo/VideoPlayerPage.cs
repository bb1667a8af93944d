/*
 * Page hosting one VideoPlayerView, sized to half the screen in portrait and full screen in
 * landscape. Pressing back or the page disappearing calls Distruggi, so the teardown event may
 * fire twice.
 */
using Xamarin.Forms;

namespace GarveLor.Pages.Expand.UtilVideo
{
    public class VideoPlayerPage : ContentPage
    {
        VideoPlayerView videoPlayer;

        public VideoPlayerPage(string url)
        {
           videoPlayer = new VideoPlayerView() { WidthRequest = App.ScreenWidth / 2, HeightRequest = App.ScreenHeight / 2, Url = url };

           Content = new StackLayout() { Children = { videoPlayer } };
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            // A square layout (width equal to height) matches neither branch and keeps the
            // previous sizes.
            if (width > height)
            {
                videoPlayer.WidthRequest = App.ScreenWidth;
                videoPlayer.HeightRequest = App.ScreenHeight;
            }
            else if (width < height)
            {
                videoPlayer.WidthRequest = App.ScreenWidth / 2;
                videoPlayer.HeightRequest = App.ScreenHeight / 2;
            }

            // Requests are set before the base layout so this pass already uses them.
            base.LayoutChildren(x, y, width, height);
        }

        protected override bool OnBackButtonPressed()
        {
            videoPlayer.Distruggi();
            return base.OnBackButtonPressed();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            videoPlayer.Distruggi();
        }
    }
}
