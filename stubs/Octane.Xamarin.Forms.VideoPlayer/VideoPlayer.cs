// Stand-in for Octane.Xam.VideoPlayer: there is no media player here, so setting a source walks
// the player states a real one reports. A file source that exists, or a well-formed absolute
// address (not fetched), goes Preparing, Prepared and, with AutoPlay, Playing, and is printed;
// a missing file or a malformed address goes to Failed and raises Failed with the reason.
using System;
using System.IO;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Events;
using Xamarin.Forms;

namespace Octane.Xamarin.Forms.VideoPlayer
{
    public class VideoSource
    {
        private VideoSource(string file, string uri)
        {
            File = file;
            Uri = uri;
        }

        internal string File { get; }

        internal string Uri { get; }

        public static VideoSource FromFile(string file)
        {
            return new VideoSource(file, null);
        }

        public static VideoSource FromUri(string uri)
        {
            return new VideoSource(null, uri);
        }
    }

    public class VideoPlayer : View
    {
        private VideoSource _source;

        public FillMode FillMode { get; set; }

        public bool DisplayControls { get; set; }

        public bool AutoPlay { get; set; }

        /// <summary>
        /// Source and the other properties are plain properties here, not bindable ones as in the
        /// library, so a binding cannot target them. Setting Source runs through all its states at
        /// once, not as a native player reports them over time.
        /// </summary>
        public VideoSource Source
        {
            get => _source;
            set
            {
                _source = value;
                Carica();
            }
        }

        public event EventHandler<VideoPlayerStateChangedEventArgs> PlayerStateChanged;

        public event EventHandler<VideoPlayerErrorEventArgs> Failed;

        private void Carica()
        {
            var nome = _source.File ?? _source.Uri;
            var errore = _source.File != null
                ? (File.Exists(_source.File) ? null : "File non trovato: " + _source.File)
                : (System.Uri.IsWellFormedUriString(_source.Uri, UriKind.Absolute) ? null : "Indirizzo non valido: " + _source.Uri);

            CambiaStato(PlayerState.Preparing);
            if (errore != null)
            {
                CambiaStato(PlayerState.Failed);
                Failed?.Invoke(this, new VideoPlayerErrorEventArgs(errore));
                return;
            }
            CambiaStato(PlayerState.Prepared);
            if (AutoPlay)
            {
                Console.WriteLine("[VideoPlayer] In riproduzione: " + nome);
                CambiaStato(PlayerState.Playing);
            }
        }

        private void CambiaStato(PlayerState stato)
        {
            PlayerStateChanged?.Invoke(this, new VideoPlayerStateChangedEventArgs(stato));
        }
    }
}

namespace Octane.Xamarin.Forms.VideoPlayer.Constants
{
    public enum FillMode
    {
        ResizeAspect
    }

    public enum PlayerState
    {
        Idle,
        Preparing,
        Prepared,
        Playing,
        Paused,
        Completed,
        Failed
    }
}

namespace Octane.Xamarin.Forms.VideoPlayer.Events
{
    public class VideoPlayerStateChangedEventArgs : EventArgs
    {
        public VideoPlayerStateChangedEventArgs(PlayerState currentState)
        {
            CurrentState = currentState;
        }

        public PlayerState CurrentState { get; }
    }

    public class VideoPlayerErrorEventArgs : EventArgs
    {
        public VideoPlayerErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
