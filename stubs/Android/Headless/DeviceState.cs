// The device the Android stand-in runs on (no Android API): what a test or the host sets
// (identity, screen, permissions, locations, battery exemption) and what the system was asked to
// do (activities and services started, notifications, alarms), recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;

namespace Android.Headless
{
    /// <summary>
    /// Test-facing device state. Set before starting the activity: SdkInt, identity (Model,
    /// AndroidId, DeviceId…), Locale, screen (WidthPixels, HeightPixels, Density, Dpi),
    /// GrantedPermissions, BatteryOptimizationExempt, EnabledProviders, ExternalStorageDirectory.
    /// SetLocation gives the device a fix (LocationManager, Plugin.Geolocator). Read afterwards:
    /// ActivitiesStarted, ServicesStarted, Notifications, Channels, Alarms, RunningServices.
    /// Reset puts everything back to a fresh device.
    /// </summary>
    public static class DeviceState
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<string, Java.Lang.Object> _servizi = new Dictionary<string, Java.Lang.Object>();
        private static readonly Dictionary<string, Location> _ultime = new Dictionary<string, Location>();
        private static readonly List<Intent> _activity = new List<Intent>();
        private static readonly List<Intent> _avvii = new List<Intent>();
        private static readonly List<Notification> _notifiche = new List<Notification>();
        private static readonly List<NotificationChannel> _canali = new List<NotificationChannel>();
        private static readonly List<Alarm> _allarmi = new List<Alarm>();
        private static readonly Dictionary<Type, Service> _attivi = new Dictionary<Type, Service>();
        private static int _startId;

        static DeviceState()
        {
            Reset();
        }

        public static int SdkInt { get; set; }
        public static string Manufacturer { get; set; }
        public static string Model { get; set; }
        public static string Device { get; set; }
        public static string AndroidId { get; set; }
        public static string DeviceId { get; set; }
        public static string SimSerialNumber { get; set; }
        public static string Line1Number { get; set; }

        /// <summary>The language setting, as a culture name (it-IT).</summary>
        public static string Locale { get; set; }

        public static int WidthPixels { get; set; }
        public static int HeightPixels { get; set; }
        public static float Density { get; set; }
        public static float Dpi { get; set; }
        public static ISet<string> GrantedPermissions { get; private set; }

        /// <summary>Packages the user exempted from battery optimization.</summary>
        public static ISet<string> BatteryOptimizationExempt { get; private set; }

        public static IList<string> EnabledProviders { get; private set; }
        public static string ExternalStorageDirectory { get; set; }

        /// <summary>Raised on every SetLocation, after the location manager's listeners are served.</summary>
        public static event Action<Location> LocationSet;

        public static IReadOnlyList<Intent> ActivitiesStarted => Copia(_activity);
        public static IReadOnlyList<Intent> ServicesStarted => Copia(_avvii);
        public static IReadOnlyList<Notification> Notifications => Copia(_notifiche);
        public static IReadOnlyList<NotificationChannel> Channels => Copia(_canali);
        public static IReadOnlyList<Alarm> Alarms => Copia(_allarmi);
        public static IReadOnlyList<Service> RunningServices
        {
            get
            {
                lock (_lock)
                    return _attivi.Values.ToList();
            }
        }

        public static void Reset()
        {
            lock (_lock)
            {
                SdkInt = (int)Android.OS.BuildVersionCodes.Q;
                Manufacturer = "unknown";
                Model = "Android SDK built for x86";
                Device = "generic_x86";
                AndroidId = Guid.NewGuid().ToString("N").Substring(0, 16);
                DeviceId = null;
                SimSerialNumber = null;
                Line1Number = null;
                Locale = "it-IT";
                WidthPixels = 1080;
                HeightPixels = 1920;
                Density = 3f;
                Dpi = 420f;
                GrantedPermissions = new HashSet<string>();
                BatteryOptimizationExempt = new HashSet<string>();
                EnabledProviders = new List<string> { "gps", "network", "passive" };
                ExternalStorageDirectory = Path.Combine(Path.GetTempPath(), "headless-android", "sdcard");
                _servizi.Clear();
                _ultime.Clear();
                _activity.Clear();
                _avvii.Clear();
                _notifiche.Clear();
                _canali.Clear();
                _allarmi.Clear();
                _attivi.Clear();
                PendingIntent.Reset();
            }
        }

        /// <summary>
        /// A new fix from <paramref name="provider"/> (gps, network, passive), taken at
        /// <paramref name="timeUtc"/> (default now): it becomes that provider's last known location.
        /// </summary>
        public static Location SetLocation(string provider, double latitude, double longitude, float accuracy = 10,
            DateTime? timeUtc = null, float speed = 0, float bearing = 0, bool mock = false)
        {
            var location = new Location(provider)
            {
                Latitude = latitude,
                Longitude = longitude,
                Accuracy = accuracy,
                Speed = speed,
                Bearing = bearing,
                IsFromMockProvider = mock,
                Time = new DateTimeOffset(timeUtc ?? DateTime.UtcNow).ToUnixTimeMilliseconds(),
            };
            lock (_lock)
                _ultime[provider] = location;
            ((LocationManager)GetSystemService(Context.LocationService)).Deliver(location);
            LocationSet?.Invoke(location);
            return location;
        }

        public static Location GetLastKnownLocation(string provider)
        {
            lock (_lock)
                return _ultime.TryGetValue(provider, out var l) ? l : null;
        }

        internal static Java.Lang.Object GetSystemService(string name)
        {
            lock (_lock)
            {
                if (!_servizi.TryGetValue(name, out var servizio))
                {
                    servizio = name switch
                    {
                        Context.AlarmService => new AlarmManager(),
                        Context.LocationService => new LocationManager(),
                        Context.NotificationService => new NotificationManager(),
                        Context.PowerService => new Android.OS.PowerManager(),
                        Context.TelephonyService => new Android.Telephony.TelephonyManager(),
                        _ => null,
                    };
                    _servizi[name] = servizio;
                }
                return servizio;
            }
        }

        internal static void StartActivity(Intent intent)
        {
            Aggiungi(_activity, intent);
            Ui.Print("[activity] " + intent);
        }

        /// <summary>
        /// Finds the app's service for the intent (its class, or an [IntentFilter] action of a
        /// Service class when the package is the app's), creates it once and runs OnStartCommand
        /// on the UI thread.
        /// </summary>
        internal static ComponentName StartService(Intent intent, bool foreground)
        {
            Aggiungi(_avvii, intent);
            var tipo = intent.ComponentType;
            // An intent naming neither a class nor a package still finds a service here by its
            // action; Android from API 21 throws for such an implicit service intent.
            if (tipo == null && (intent.Package == null || intent.Package == ManifestApp.Package))
                tipo = TipiApp().FirstOrDefault(t => typeof(Service).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
            Ui.Print($"[service] {(foreground ? "startForegroundService" : "startService")} {intent} -> {tipo?.Name ?? "no service"}");
            if (tipo == null)
                return null;
            // A foreground start is never checked for a later StartForeground call, while Android
            // stops an app whose service fails to call it in time.
            Ui.Post(() =>
            {
                Service servizio;
                bool nuovo;
                lock (_lock)
                {
                    nuovo = !_attivi.TryGetValue(tipo, out servizio);
                    if (nuovo)
                        _attivi[tipo] = servizio = (Service)Activator.CreateInstance(tipo);
                }
                if (nuovo)
                    servizio.OnCreate();
                servizio.OnStartCommand(intent, StartCommandFlags.None, ++_startId);
            });
            return new ComponentName(ManifestApp.Package, tipo.FullName);
        }

        internal static void StopService(Service servizio)
        {
            lock (_lock)
                if (!_attivi.Remove(servizio.GetType()))
                    return;
            Ui.Print("[service] stopped " + servizio.GetType().Name);
            Ui.Post(servizio.OnDestroy);
        }

        internal static void StopForeground(Service servizio) => Ui.Print("[notification] removed: foreground " + servizio.GetType().Name);

        internal static void Notify(int id, Notification notifica, string come)
        {
            Aggiungi(_notifiche, notifica);
            Ui.Print($"[notification] {come} #{id} {notifica}");
        }

        internal static void CreateChannel(NotificationChannel canale)
        {
            Aggiungi(_canali, canale);
            Ui.Print($"[notification] channel {canale.Id} \"{canale.Name}\"");
        }

        internal static void SetAlarm(Alarm allarme)
        {
            Aggiungi(_allarmi, allarme);
            Ui.Print($"[alarm] {allarme.Type} every {TimeSpan.FromMilliseconds(allarme.IntervalMillis)}: {allarme.Operation.Intent}");
        }

        /// <summary>
        /// The system's permission request: permissions already granted are kept; others the
        /// manifest does not declare are denied; the rest are asked in a "permission" dialog.
        /// The activity then gets OnRequestPermissionsResult on the UI thread.
        /// </summary>
        internal static async void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var esiti = new Permission[permissions.Length];
            for (int i = 0; i < permissions.Length; i++)
            {
                bool concesso = GrantedPermissions.Contains(permissions[i]);
                if (!concesso && ManifestApp.Permissions.Contains(permissions[i]))
                {
                    concesso = await Ui.AskChoice("permission", ManifestApp.Label, $"Allow {ManifestApp.Label} to use {permissions[i]}?", new[] { "Allow", "Deny" }) == 0;
                    if (concesso)
                        lock (_lock)
                            GrantedPermissions.Add(permissions[i]);
                }
                esiti[i] = concesso ? Permission.Granted : Permission.Denied;
            }
            Ui.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, esiti));
        }

        private static IEnumerable<Type> TipiApp() => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == "Android"))
            .SelectMany(a => a.GetTypes());

        private static void Aggiungi<T>(List<T> lista, T elemento)
        {
            lock (_lock)
                lista.Add(elemento);
        }

        private static IReadOnlyList<T> Copia<T>(List<T> lista)
        {
            lock (_lock)
                return lista.ToList();
        }

        public sealed class Alarm
        {
            internal Alarm(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
            {
                Type = type;
                TriggerAtMillis = triggerAtMillis;
                IntervalMillis = intervalMillis;
                Operation = operation;
            }

            public AlarmType Type { get; }
            public long TriggerAtMillis { get; }
            public long IntervalMillis { get; }
            public PendingIntent Operation { get; }
        }
    }
}
