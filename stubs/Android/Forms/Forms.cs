// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init and ExportRendererAttribute: Init
// makes Xamarin.Forms run headless, putting the platform services (PlatformServices.cs) into
// Device.PlatformServices and answering the page dialogs (Android.Headless.Ui).
using System;
using Android.Content;
using Android.Headless;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly object _iscritto = new object();

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
#pragma warning disable CS0618
            Context = activity;
#pragma warning restore CS0618
            Device.PlatformServices = new PlatformServices();
            Device.Info = new InfoSchermo();
            // The idiom is always Phone in this stub, whatever DeviceState's screen; Xamarin.Forms
            // on Android picks Tablet for wide screens.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, RisorseDiSistema>();
            if (!IsInitialized)
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(_iscritto, Page.AlertSignalName, (p, a) => { if (Attiva(p)) Avviso(a); });
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(_iscritto, Page.ActionSheetSignalName, (p, a) => { if (Attiva(p)) Azioni(a); });
                MessagingCenter.Subscribe<Page, PromptArguments>(_iscritto, Page.PromptSignalName, (p, a) => { if (Attiva(p)) Richiesta(a); });
            }
            IsInitialized = true;
        }

        /// <summary>
        /// False for a page of an app that a new start replaced: its activity is gone, so its
        /// dialogs show nowhere (and take no answer).
        /// </summary>
        private static bool Attiva(Element pagina)
        {
            while (pagina.Parent != null)
                pagina = pagina.Parent;
            return !(pagina is Application app) || app == Application.Current;
        }

        private static async void Avviso(AlertArguments a)
        {
            var pulsanti = a.Accept == null ? new[] { a.Cancel } : new[] { a.Accept, a.Cancel };
            var scelta = await Ui.AskChoice("alert", a.Title, a.Message, pulsanti);
            a.SetResult(a.Accept != null && scelta == 0);
        }

        private static async void Azioni(ActionSheetArguments a)
        {
            var pulsanti = new System.Collections.Generic.List<string>();
            if (a.Destruction != null) pulsanti.Add(a.Destruction);
            if (a.Buttons != null) pulsanti.AddRange(a.Buttons);
            if (a.Cancel != null) pulsanti.Add(a.Cancel);
            var scelta = await Ui.AskChoice("action sheet", a.Title, null, pulsanti, siNo: false);
            a.SetResult(pulsanti[scelta]);
        }

        private static async void Richiesta(PromptArguments a)
        {
            a.SetResult(await Ui.AskText(a.Title, a.Message, a.Accept, a.Cancel, a.InitialValue, a.MaxLength));
        }

        private sealed class InfoSchermo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(DeviceState.WidthPixels, DeviceState.HeightPixels);
            public override Size ScaledScreenSize => new Size(DeviceState.WidthPixels / DeviceState.Density, DeviceState.HeightPixels / DeviceState.Density);
            public override double ScalingFactor => DeviceState.Density;
        }

        /// <summary>The platform's own resources: none here (no native styles).</summary>
        private sealed class RisorseDiSistema : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
