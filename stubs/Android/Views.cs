// Stand-in for Android.Views, Android.Widget, Android.Media, Android.Net and Android.Graphics of
// Mono.Android: a view tree without drawing (layouts are inflated from Resources/layout/*.xml),
// a video view that records what it is asked to play, buttons and toasts (printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Headless;

namespace Android.Views
{
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class View : Java.Lang.Object
    {
        private StatusBarVisibility _visibilita;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context.Resources;
        public int Id { get; set; }
        public (int Left, int Top, int Right, int Bottom) Bounds { get; private set; }

        public StatusBarVisibility SystemUiVisibility
        {
            get => _visibilita;
            set
            {
                _visibilita = value;
                SystemUiVisibilityChange?.Invoke(this, new SystemUiVisibilityChangeEventArgs(value));
            }
        }

        public event EventHandler<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange;

        public void Layout(int l, int t, int r, int b)
        {
            Bounds = (l, t, r, b);
            // changed is always true here; Android passes true only when the size or position is
            // new.
            OnLayout(true, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        protected virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
        }

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
        }

        public virtual T FindViewById<T>(int id) where T : View => Id == id ? this as T : null;

        public class SystemUiVisibilityChangeEventArgs : EventArgs
        {
            public SystemUiVisibilityChangeEventArgs(StatusBarVisibility visibility)
            {
                Visibility = visibility;
            }

            public StatusBarVisibility Visibility { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _figli = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public IReadOnlyList<View> Children => _figli;

        public void AddView(View child) => _figli.Add(child);

        public override T FindViewById<T>(int id) => base.FindViewById<T>(id) ?? _figli.Select(f => f.FindViewById<T>(id)).FirstOrDefault(v => v != null);
    }

    public sealed class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new ViewGroup(Android.App.Application.Context);
    }

    public interface ISurfaceHolder
    {
        void SetFixedSize(int width, int height);
    }

    /// <summary>
    /// Builds views from the app's layout files (Resources/layout/NAME.xml beside the program),
    /// finding the names of layout and view ids in the app's generated Resource class.
    /// </summary>
    public sealed class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _contesto;

        public LayoutInflater(Context context)
        {
            _contesto = context;
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var nome = NomeRisorsa("Layout", resource) ?? throw new InvalidOperationException("No layout has id " + resource);
            var vista = Crea(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", nome + ".xml")).Root);
            // The inflated view is returned even when attached; Android returns root when root is
            // given and attachToRoot is true.
            if (attachToRoot)
                root.AddView(vista);
            return vista;
        }

        private View Crea(XElement e)
        {
            // Other element names become plain ViewGroups, where Android creates the named view
            // class.
            View vista = e.Name.LocalName switch
            {
                "VideoView" => new Android.Widget.VideoView(_contesto),
                "Button" => new Android.Widget.Button(_contesto),
                _ => new ViewGroup(_contesto),
            };
            var id = (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == "id");
            if (id != null)
                vista.Id = ValoreRisorsa("Id", id.Substring(id.IndexOf('/') + 1));
            foreach (var figlio in e.Elements())
                ((ViewGroup)vista).AddView(Crea(figlio));
            return vista;
        }

        private static IEnumerable<FieldInfo> Campi(string tipo) => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == "Android"))
            .Select(a => a.GetTypes().FirstOrDefault(t => t.IsNested && t.Name == tipo && t.DeclaringType.Name == "Resource"))
            .Where(t => t != null)
            .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static));

        private static string NomeRisorsa(string tipo, int valore) => Campi(tipo).FirstOrDefault(c => (int)c.GetValue(null) == valore)?.Name;

        private static int ValoreRisorsa(string tipo, string nome) => (int)Campi(tipo).First(c => c.Name == nome).GetValue(null);
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public sealed class Toast : Java.Lang.Object
    {
        private readonly string _testo;

        private Toast(string testo)
        {
            _testo = testo;
        }

        /// <summary>
        /// Context and duration are ignored; Android shows a Long toast longer than a Short one.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Ui.Toast(_testo);
    }

    public class Button : Android.Views.View
    {
        public Button(Context context) : base(context)
        {
        }

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public event EventHandler Click;

        public void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;
    }

    /// <summary>Plays nothing: it records the address it was given and prints when it starts.</summary>
    public class VideoView : Android.Views.View, Android.Views.ISurfaceHolder
    {
        public VideoView(Context context) : base(context)
        {
        }

        public Android.Net.Uri VideoUri { get; private set; }
        public Android.Views.ISurfaceHolder Holder => this;

        public event EventHandler<Android.Media.MediaPlayer.ErrorEventArgs> Error;

        public void SetVideoURI(Android.Net.Uri uri) => VideoUri = uri;

        public void Start() => Ui.Print("[video] play " + VideoUri);

        /// <summary>
        /// Does nothing here; on Android it fixes the surface's size in pixels.
        /// </summary>
        void Android.Views.ISurfaceHolder.SetFixedSize(int width, int height)
        {
        }
    }
}

namespace Android.Media
{
    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public class ErrorEventArgs : EventArgs
        {
            public MediaError What { get; set; }
            public int Extra { get; set; }
        }
    }

    public sealed class AudioAttributes : Java.Lang.Object
    {
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _testo;

        private Uri(string testo)
        {
            _testo = testo;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _testo;
    }
}

namespace Android.Graphics
{
    public readonly struct Color
    {
        public Color(int r, int g, int b)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static Color Gray => new Color(0x88, 0x88, 0x88);
    }
}
