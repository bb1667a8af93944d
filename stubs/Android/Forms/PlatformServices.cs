// Stand-in for the Android platform services of Xamarin.Forms.Platform.Android
// (IPlatformServices): the main thread is Android.Headless.Ui's UI thread, timers and the
// animation ticker post to it, opened addresses become ACTION_VIEW intents, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Headless;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class PlatformServices : IPlatformServices
    {
        private static readonly HashSet<Timer> _timer = new HashSet<Timer>();
        private static readonly HttpClient _http = new HttpClient();

        public bool IsInvokeRequired => !Ui.IsUiThread;

        /// <summary>
        /// Always Light in this stub; Xamarin.Forms on Android follows the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Ui.Post(action);

        public Ticker CreateTicker() => new TickerUi();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        /// <summary>Android's text sizes, in scaled pixels.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => useOldSizes ? 9 : 10,
            NamedSize.Small => useOldSizes ? 11 : 14,
            NamedSize.Medium => useOldSizes ? 14 : 17,
            NamedSize.Large => useOldSizes ? 18 : 22,
            NamedSize.Body => 16,
            NamedSize.Caption => 12,
            NamedSize.Header => 96,
            NamedSize.Subtitle => 16,
            NamedSize.Title => 24,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var risposta = await _http.GetAsync(uri, cancellationToken);
            return risposta.IsSuccessStatusCode ? await risposta.Content.ReadAsStreamAsync(cancellationToken) : null;
        }

        /// <summary>The app's private store, where UriImageSource keeps its image cache: a folder of the machine.</summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => new Archivio();

        public void OpenUriAction(Uri uri)
            => global::Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString())).AddFlags(ActivityFlags.NewTask));

        /// <summary>Runs the callback on the UI thread every interval while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Ui.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    lock (_timer)
                    {
                        _timer.Remove(timer);
                        timer.Dispose();
                    }
            }));
            lock (_timer)
                _timer.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Ui.Print("[app] quit");

        /// <summary>Nothing is drawn, so a view has no size of its own.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        private sealed class Archivio : IIsolatedStorageFile
        {
            private static readonly string Radice = Path.Combine(Path.GetTempPath(), "headless-android", "isolated");

            private static string Percorso(string path) => Path.Combine(Radice, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Percorso(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Percorso(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Percorso(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Percorso(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Percorso(path), mode, access, share));
        }

        /// <summary>The animation clock: a signal every 16 ms on the UI thread while animations run.</summary>
        private sealed class TickerUi : Ticker
        {
            private Timer _orologio;

            protected override void EnableTimer() => _orologio = new Timer(_ => Ui.Post(() => SendSignals(-1)), null, 16, 16);

            protected override void DisableTimer()
            {
                _orologio?.Dispose();
                _orologio = null;
            }
        }
    }
}
