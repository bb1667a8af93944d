// Stand-in for Android.Locations of Mono.Android: the location manager hands out the fixes set
// on the device (Android.Headless.DeviceState.SetLocation) and passes new ones to its listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Headless;
using Android.OS;

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public float Speed { get; set; }
        public float Bearing { get; set; }
        public float Accuracy { get; set; }

        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }

        public bool IsFromMockProvider { get; set; }

        public override string ToString() => $"Location[{Provider} {Latitude},{Longitude} acc={Accuracy}]";
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public enum Accuracy
    {
        NoRequirement = 0,
        Fine = 1,
        Coarse = 2,
    }

    public enum Power
    {
        NoRequirement = 0,
        Low = 1,
        Medium = 2,
        High = 3,
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Power PowerRequirement { get; set; }
    }

    public sealed class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        private readonly List<(string Provider, ILocationListener Listener)> _ascoltatori = new List<(string, ILocationListener)>();

        /// <summary>
        /// enabledOnly is ignored, so only enabled providers are ever listed; Android also lists
        /// disabled ones when it is false.
        /// </summary>
        public IList<string> GetProviders(bool enabledOnly) => DeviceState.EnabledProviders.ToList();

        public Location GetLastKnownLocation(string provider) => DeviceState.GetLastKnownLocation(provider);

        /// <summary>The first enabled provider: the device states no accuracy or power of its own.</summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => DeviceState.EnabledProviders.FirstOrDefault();

        /// <summary>
        /// minTime and minDistance are ignored here, so every fix is delivered; Android can space
        /// updates out by them.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (_ascoltatori)
                _ascoltatori.Add((provider, listener));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (_ascoltatori)
                _ascoltatori.RemoveAll(a => a.Listener == listener);
        }

        internal void Deliver(Location location)
        {
            List<ILocationListener> destinatari;
            lock (_ascoltatori)
                destinatari = _ascoltatori.Where(a => a.Provider == location.Provider).Select(a => a.Listener).ToList();
            foreach (var l in destinatari)
                Ui.Post(() => l.OnLocationChanged(location));
        }
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location)
        {
            Location = location;
        }

        public Location Location { get; }
    }

    public class ProviderDisabledEventArgs : EventArgs
    {
        public ProviderDisabledEventArgs(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }
    }

    public class ProviderEnabledEventArgs : EventArgs
    {
        public ProviderEnabledEventArgs(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string provider, Availability status, Bundle extras)
        {
            Provider = provider;
            Status = status;
            Extras = extras;
        }

        public string Provider { get; }
        public Availability Status { get; }
        public Bundle Extras { get; }
    }
}
