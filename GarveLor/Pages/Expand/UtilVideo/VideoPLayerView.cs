/*
 * Content view carrying a video address plus an event that Distruggi raises for whatever
 * subscribed.
 */
using System;

using Xamarin.Forms;

namespace GarveLor.Pages.Expand.UtilVideo
{
    public class VideoPlayerView : Xamarin.Forms.ContentView
    {
        public string Url { get; set; }

        public event Action OnDistruzione;

        public VideoPlayerView()
        {
            // Callers using an object initializer, like VideoPlayerPage, overwrite this default
            // after the constructor runs.
            Url = "http://www.media.example/video/demo.mp4";

        }

        public void Distruggi()
        {
            if (OnDistruzione != null)
            {
                OnDistruzione();
            }
        }
    }
}
