// Stand-in for Android.App of Mono.Android: the application context, activities, services,
// notifications, pending intents, the alarm manager and alert dialogs. What the system would
// show or schedule is recorded on Android.Headless.DeviceState and printed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Headless;
using Android.OS;

namespace Android.App
{
    public class Application : Context
    {
        private static readonly Application _contesto = new Application();

        public static Context Context => _contesto;
    }

    /// <summary>
    /// An activity. The system's part of its life cycle is the public Perform… methods: each runs
    /// the matching On… on the UI thread (Android.Headless.Ui) and completes when it returns.
    /// </summary>
    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public Android.Views.LayoutInflater LayoutInflater => new Android.Views.LayoutInflater(this);

        public void RunOnUiThread(Action action)
        {
            if (Ui.IsUiThread)
                action();
            else
                Ui.Post(action);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public Task PerformCreate(Bundle savedInstanceState = null) => Ui.RunAsync(() => OnCreate(savedInstanceState));
        public Task PerformStart() => Ui.RunAsync(OnStart);
        public Task PerformResume() => Ui.RunAsync(OnResume);
    }

    public abstract class Service : Context
    {
        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy()
        {
        }

        public void StartForeground(int id, Notification notification) => DeviceState.Notify(id, notification, "foreground " + GetType().Name);

        /// <summary>
        /// Flags are ignored: the stub always reports the notification removed, while Android keeps
        /// it unless Remove is given.
        /// </summary>
        public void StopForeground(StopForegroundFlags flags) => DeviceState.StopForeground(this);

        public void StopSelf() => DeviceState.StopService(this);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
    }

    [Flags]
    public enum StartCommandFlags
    {
        None = 0,
    }

    public enum StopForegroundFlags
    {
        Remove = 1,
    }

    public sealed class Notification : Java.Lang.Object
    {
        public string ChannelId { get; private set; }
        public string Title { get; private set; }
        public string Text { get; private set; }
        public int SmallIcon { get; private set; }
        public PendingIntent ContentIntent { get; private set; }
        public bool Ongoing { get; private set; }

        public override string ToString() => $"{ChannelId}: {Title} - {Text}";

        public sealed class Builder : Java.Lang.Object
        {
            private readonly Notification _notifica = new Notification();

            public Builder(Context context, string channelId)
            {
                _notifica.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notifica.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notifica.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notifica.SmallIcon = icon;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notifica.ContentIntent = intent;
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes) => this;

            public Builder SetOngoing(bool ongoing)
            {
                _notifica.Ongoing = ongoing;
                return this;
            }

            public Notification Build() => _notifica;
        }
    }

    public enum NotificationImportance
    {
        Low = 2,
        Default = 3,
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) => DeviceState.CreateChannel(channel);
    }

    [Flags]
    public enum PendingIntentFlags
    {
        NoCreate = 0x20000000,
        UpdateCurrent = 0x8000000,
    }

    /// <summary>An intent held for later; broadcast ones are kept by request code and action.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private static readonly List<PendingIntent> _broadcast = new List<PendingIntent>();

        private PendingIntent(int requestCode, Intent intent)
        {
            RequestCode = requestCode;
            Intent = intent;
        }

        public int RequestCode { get; }
        public Intent Intent { get; }

        /// <summary>
        /// Flags are ignored: each call makes a new object and NoCreate never gives null, unlike
        /// Android, which reuses a matching pending intent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (_broadcast)
            {
                // Only request code and action are matched, not data, class or package as on
                // Android. UpdateCurrent is ignored, so a match keeps its old extras where Android
                // would take the new ones.
                var esistente = _broadcast.Find(p => p.RequestCode == requestCode && p.Intent.Action == intent.Action);
                if (esistente != null || flags.HasFlag(PendingIntentFlags.NoCreate))
                    return esistente;
                var nuovo = new PendingIntent(requestCode, intent);
                _broadcast.Add(nuovo);
                return nuovo;
            }
        }

        internal static void Reset()
        {
            lock (_broadcast)
                _broadcast.Clear();
        }
    }

    public enum AlarmType
    {
        ElapsedRealtimeWakeup = 2,
    }

    public sealed class AlarmManager : Java.Lang.Object
    {
        public const long IntervalHalfDay = 43200000;

        /// <summary>
        /// The alarm is only recorded; unlike Android, it never fires its operation.
        /// </summary>
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
            => DeviceState.SetAlarm(new DeviceState.Alarm(type, triggerAtMillis, intervalMillis, operation));
    }

    /// <summary>A system dialog; shown through the same answers as the Forms dialogs (Android.Headless.Ui).</summary>
    public class AlertDialog : Java.Lang.Object
    {
        private readonly Builder _builder;

        private AlertDialog(Builder builder)
        {
            _builder = builder;
        }

        public void Show()
        {
            var pulsanti = new List<(string Testo, EventHandler<DialogClickEventArgs> Azione, int Quale)>();
            if (_builder.Positivo.Testo != null) pulsanti.Add((_builder.Positivo.Testo, _builder.Positivo.Azione, -1));
            if (_builder.Negativo.Testo != null) pulsanti.Add((_builder.Negativo.Testo, _builder.Negativo.Azione, -2));
            if (_builder.Neutro.Testo != null) pulsanti.Add((_builder.Neutro.Testo, _builder.Neutro.Azione, -3));
            Ui.ShowChoice("dialog", _builder.Titolo, _builder.Messaggio, pulsanti.ConvertAll(p => p.Testo), scelta =>
            {
                var p = pulsanti[scelta];
                p.Azione?.Invoke(this, new DialogClickEventArgs(p.Quale));
            });
        }

        public class Builder : Java.Lang.Object
        {
            internal string Titolo;
            internal string Messaggio;
            internal (string Testo, EventHandler<DialogClickEventArgs> Azione) Positivo;
            internal (string Testo, EventHandler<DialogClickEventArgs> Azione) Negativo;
            internal (string Testo, EventHandler<DialogClickEventArgs> Azione) Neutro;

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                Titolo = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                Messaggio = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Positivo = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Negativo = (text, handler);
                return this;
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Neutro = (text, handler);
                return this;
            }

            public Builder SetCancelable(bool cancelable) => this;

            public Builder SetIconAttribute(int attrId) => this;

            public Builder SetInverseBackgroundForced(bool useInverseBackground) => this;

            public AlertDialog Create() => new AlertDialog(this);
        }
    }
}
