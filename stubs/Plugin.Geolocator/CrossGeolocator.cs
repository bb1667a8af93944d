// Stand-in for Plugin.Geolocator (CrossGeolocator and its Abstractions): positions are the fixes
// set on the device's location source (Android.Headless.DeviceState.SetLocation), the same the
// Android LocationManager hands out.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Headless;
using Android.Locations;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static GeolocatorImplementation Current { get; } = new GeolocatorImplementation();
    }

    public sealed class GeolocatorImplementation
    {
        private double _distanzaMinima;
        private Position _ultima;

        public bool IsListening { get; private set; }

        public event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// Reports each new fix at least <paramref name="minimumDistance"/> metres from the last
        /// one reported; the time is only a hint, as on Android.
        /// </summary>
        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
        {
            if (IsListening)
                throw new InvalidOperationException("Already listening");
            // minimumTime, includeHeading and listenerSettings are ignored here, while the plugin
            // hands them to the platform. This stub has no StopListeningAsync, so once listening
            // starts, IsListening stays true and a second start always throws.
            _distanzaMinima = minimumDistance;
            _ultima = null;
            IsListening = true;
            DeviceState.LocationSet += Nuova;
            return Task.FromResult(true);
        }

        /// <summary>The next fix the device gets (waits for it, up to <paramref name="timeout"/>).</summary>
        public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            var prossima = new TaskCompletionSource<Position>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action<Location> arrivata = l => prossima.TrySetResult(Posizione(l));
            DeviceState.LocationSet += arrivata;
            try
            {
                using var limite = CancellationTokenSource.CreateLinkedTokenSource(token ?? CancellationToken.None);
                if (timeout.HasValue)
                    limite.CancelAfter(timeout.Value);
                using (limite.Token.Register(() => prossima.TrySetCanceled()))
                    return await prossima.Task;
            }
            finally
            {
                DeviceState.LocationSet -= arrivata;
            }
        }

        private void Nuova(Location l)
        {
            var posizione = Posizione(l);
            if (_ultima != null && Distanza(_ultima, posizione) < _distanzaMinima)
                return;
            _ultima = posizione;
            Ui.Post(() => PositionChanged?.Invoke(this, new PositionEventArgs(posizione)));
        }

        private static Position Posizione(Location l) => new Position
        {
            Latitude = l.Latitude,
            Longitude = l.Longitude,
            Speed = l.Speed,
            Heading = l.Bearing,
            Accuracy = l.Accuracy,
            Timestamp = DateTimeOffset.FromUnixTimeMilliseconds(l.Time),
        };

        /// <summary>Great-circle distance in metres.</summary>
        private static double Distanza(Position a, Position b)
        {
            double Rad(double g) => g * Math.PI / 180;
            var h = Math.Pow(Math.Sin(Rad(b.Latitude - a.Latitude) / 2), 2)
                    + Math.Cos(Rad(a.Latitude)) * Math.Cos(Rad(b.Latitude)) * Math.Pow(Math.Sin(Rad(b.Longitude - a.Longitude) / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
        }
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Speed { get; set; }
        public double Heading { get; set; }
        public double Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public enum ActivityType
    {
        Other,
        AutomotiveNavigation,
        Fitness,
        OtherNavigation,
    }

    public class ListenerSettings
    {
        public ActivityType ActivityType { get; set; }
        public bool AllowBackgroundUpdates { get; set; }
        public bool DeferLocationUpdates { get; set; }
        public double? DeferralDistanceMeters { get; set; }
        public TimeSpan? DeferralTime { get; set; }
        public bool ListenForSignificantChanges { get; set; }
        public bool PauseLocationUpdatesAutomatically { get; set; }
    }
}
