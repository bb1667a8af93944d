// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res of Mono.Android: the
// context an app reaches the system through, intents, permissions and the screen's resources.
// Activities, services and system services act on the device of Android.Headless.DeviceState.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Headless;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string PowerService = "power";
        public const string TelephonyService = "phone";

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public string PackageName => ManifestApp.Package;
        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Res.Resources Resources => new Res.Resources();

        public virtual Java.Lang.Object GetSystemService(string name) => DeviceState.GetSystemService(name);

        /// <summary>
        /// The intent is only recorded and printed; unlike Android, no activity is created or run.
        /// </summary>
        public virtual void StartActivity(Intent intent) => DeviceState.StartActivity(intent);

        public virtual ComponentName StartService(Intent service) => DeviceState.StartService(service, false);

        public virtual ComponentName StartForegroundService(Intent service) => DeviceState.StartService(service, true);
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";

        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>An explicit intent for the activity or service class <paramref name="type"/>.</summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Package { get; private set; }
        public ActivityFlags Flags { get; private set; }

        /// <summary>The class an explicit intent names, else null.</summary>
        public Type ComponentType { get; }

        public IReadOnlyDictionary<string, string> Extras => _extras;

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var valore) ? valore : null;

        public override string ToString()
        {
            var parti = new List<string>();
            if (Action != null) parti.Add(Action);
            if (Data != null) parti.Add(Data.ToString());
            if (ComponentType != null) parti.Add(ComponentType.Name);
            if (Package != null) parti.Add("package " + Package);
            parti.AddRange(_extras.Select(e => e.Key + "=" + e.Value));
            return string.Join(" ", parti);
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum PackageInfoFlags
    {
    }

    /// <summary>Knows the one package installed here: the app of AndroidManifest.xml.</summary>
    public sealed class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName == null || packageName != ManifestApp.Package)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = ManifestApp.VersionName };
        }

        public sealed class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    public sealed class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }

    public sealed class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; }
    }

    /// <summary>The screen as DeviceState describes it.</summary>
    public sealed class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics => new Android.Util.DisplayMetrics
        {
            WidthPixels = DeviceState.WidthPixels,
            HeightPixels = DeviceState.HeightPixels,
            Density = DeviceState.Density,
            Xdpi = DeviceState.Dpi,
            Ydpi = DeviceState.Dpi,
        };

        public Configuration Configuration => new Configuration
        {
            Orientation = DeviceState.HeightPixels >= DeviceState.WidthPixels ? Orientation.Portrait : Orientation.Landscape
        };
    }
}
