// Stand-in for Android.OS, Android.Provider, Android.Telephony, Android.Util, Android.Runtime
// and Android.Manifest of Mono.Android: build facts, power, clock, settings, telephony, screen
// metrics and logging, read from the device of Android.Headless.DeviceState.
using System;
using Android.Headless;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessBackgroundLocation = "android.permission.ACCESS_BACKGROUND_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29,
    }

    public static class Build
    {
        public static string Device => DeviceState.Device;
        public static string Manufacturer => DeviceState.Manufacturer;
        public static string Model => DeviceState.Model;

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)DeviceState.SdkInt;
        }
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public enum ThreadPriority
    {
        Default = 0,
        Background = 10,
    }

    public sealed class PowerManager : Java.Lang.Object
    {
        public bool IsIgnoringBatteryOptimizations(string packageName) => DeviceState.BatteryOptimizationExempt.Contains(packageName);
    }

    public static class SystemClock
    {
        /// <summary>Milliseconds since the device started (here: since the process started).</summary>
        public static long ElapsedRealtime() => (long)(DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime).TotalMilliseconds;
    }

    public static class Environment
    {
        public const string DirectoryMovies = "Movies";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
            => new Java.IO.File(System.IO.Path.Combine(DeviceState.ExternalStorageDirectory, type));
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionIgnoreBatteryOptimizationSettings = "android.settings.IGNORE_BATTERY_OPTIMIZATION_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The resolver is ignored and any name but AndroidId gives null, whereas Android reads
            /// the setting through the resolver.
            /// </summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name) => name == AndroidId ? DeviceState.AndroidId : null;
        }
    }
}

namespace Android.Telephony
{
    public sealed class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => DeviceState.DeviceId;
        public string SimSerialNumber => DeviceState.SimSerialNumber;
        public string Line1Number => DeviceState.Line1Number;
    }
}

namespace Android.Util
{
    public sealed class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
    }

    /// <summary>The system log (logcat): written to the debug output, not to the screen.</summary>
    public static class Log
    {
        /// <summary>
        /// Always 0 here; Android returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg)
        {
            System.Diagnostics.Debug.WriteLine(tag + ": " + msg);
            return 0;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
