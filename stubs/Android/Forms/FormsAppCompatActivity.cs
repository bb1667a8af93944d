// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity, the renderers' part of
// the page life cycle, ViewRenderer and ElementChangedEventArgs. No page is drawn: the pages
// that become visible get SendAppearing (and are printed), those hidden SendDisappearing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Headless;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        /// <summary>Makes the app current, shows its MainPage and starts it (SendStart).</summary>
        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            Xamarin.Forms.Application.Current = application;
            PageLifecycle.Attach(application);
            application.SendStart();
        }
    }

    /// <summary>
    /// Which pages are on screen: the top modal page, else MainPage, and inside it the current
    /// page of a NavigationPage or TabbedPage, the flyout and detail of a FlyoutPage. Every change
    /// of those is followed by SendDisappearing to the pages gone and SendAppearing to the new.
    /// A page shown is platform-enabled (as by its renderer), so its dialogs are sent from then on.
    /// </summary>
    internal static class PageLifecycle
    {
        private static readonly HashSet<string> _proprieta = new HashSet<string> { "MainPage", "CurrentPage", "Detail", "Flyout", "Master", "IsPresented" };
        private static readonly HashSet<BindableObject> _osservati = new HashSet<BindableObject>();
        private static Xamarin.Forms.Application _app;
        private static List<Page> _visibili = new List<Page>();
        private static bool _inCorso;
        private static bool _daRifare;

        public static Page VisiblePage
        {
            get
            {
                var pagina = Radice();
                while (true)
                {
                    switch (pagina)
                    {
                        case NavigationPage n:
                            pagina = n.CurrentPage;
                            continue;
                        case FlyoutPage f:
                            pagina = f.IsPresented ? f.Flyout : f.Detail;
                            continue;
                        case TabbedPage t:
                            pagina = t.CurrentPage;
                            continue;
                    }
                    return pagina;
                }
            }
        }

        public static void Attach(Xamarin.Forms.Application app)
        {
            if (_app != null)
            {
                _app.ModalPushed -= Cambiato;
                _app.ModalPopped -= Cambiato;
            }
            _app = app;
            // The pages of an app replaced (a new start) are off the screen.
            foreach (var pagina in _visibili)
                pagina.SendDisappearing();
            _visibili = new List<Page>();
            app.ModalPushed += Cambiato;
            app.ModalPopped += Cambiato;
            Osserva(app);
            Aggiorna();
        }

        private static void Cambiato(object sender, System.EventArgs e) => Aggiorna();

        private static void Osserva(BindableObject oggetto)
        {
            if (_osservati.Add(oggetto))
                oggetto.PropertyChanged += (s, e) =>
                {
                    if (_proprieta.Contains(e.PropertyName) && (s == _app || _visibili.Contains(s)))
                        Aggiorna();
                };
        }

        private static Page Radice() => _app?.NavigationProxy.ModalStack.LastOrDefault() ?? _app?.MainPage;

        private static void Raccogli(Page pagina, List<Page> visibili)
        {
            if (pagina == null)
                return;
            visibili.Add(pagina);
            switch (pagina)
            {
                case NavigationPage n:
                    Raccogli(n.CurrentPage, visibili);
                    break;
                case FlyoutPage f:
                    Raccogli(f.Flyout, visibili);
                    Raccogli(f.Detail, visibili);
                    break;
                case TabbedPage t:
                    Raccogli(t.CurrentPage, visibili);
                    break;
            }
        }

        private static void Aggiorna()
        {
            if (!Ui.IsUiThread)
            {
                Ui.Post(Aggiorna);
                return;
            }
            if (_inCorso)
            {
                _daRifare = true;
                return;
            }
            _inCorso = true;
            try
            {
                do
                {
                    _daRifare = false;
                    var nuovi = new List<Page>();
                    Raccogli(Radice(), nuovi);
                    var vecchi = _visibili;
                    _visibili = nuovi;
                    foreach (var pagina in vecchi.Where(p => !nuovi.Contains(p)))
                        pagina.SendDisappearing();
                    var comparse = nuovi.Where(p => !vecchi.Contains(p)).ToList();
                    foreach (var pagina in comparse)
                    {
                        Osserva(pagina);
                        pagina.IsPlatformEnabled = true;
                        if (!(pagina is NavigationPage || pagina is FlyoutPage || pagina is TabbedPage))
                            Ui.PageShown(pagina);
                    }
                    foreach (var pagina in comparse)
                        pagina.SendAppearing();
                }
                while (_daRifare);
            }
            finally
            {
                _inCorso = false;
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : System.EventArgs where TElement : Element
    {
        public TElement NewElement { get; }
    }

    /// <summary>A custom renderer's base: a native view group for a Forms view.</summary>
    public class ViewRenderer : global::Android.Views.ViewGroup
    {
        public ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<View> e)
        {
        }
    }
}
