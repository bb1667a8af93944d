/*
 * Sets up and starts the Forms app on Android. OnCreate first initialises Xamarin.Forms and the
 * current-activity plugin, then registers the platform implementations the shared code resolves
 * through DependencyService. It then builds the unit of work over local storage and the device
 * provider, records the screen size and creates the notification channel. Last, it loads App with
 * any opening text from the starting Intent. Permission answers reach the shared code only through
 * the RispostaPermessoAccessFineLocationRicevuta event.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using GarveLor.Droid.NotifichePush;
using GarveLor.Droid.ServizioBatteria;
using GarveLor.Helpers;
using GarveLor.Services;
using MobileDAL;
using Plugin.CurrentActivity;
using ProgettoFileLocaliXamarin;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace GarveLor.Droid
{
    /// <summary>
    /// The program's start: builds the app's unit of work on the phone's storage and device
    /// provider and loads the app, opening the item of the notification that started it, if any.
    /// </summary>
    [Activity(Label = "GarveLor", Icon = "@drawable/torlerix_icon", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>Extra of the starting Intent with the notification's text ("EVE:&lt;guid&gt;" …).</summary>
        public const string ChiaveInfoApertura = "InfoApertura";

        /// <summary>
        /// Raised for every permission answer, whatever the request code, so each subscriber must
        /// check RequestCode and Permissions itself.
        /// </summary>
        public event EventHandler<PermissionResultEventArgs> RispostaPermessoAccessFineLocationRicevuta;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Forms is initialised before anything else here uses Xamarin.Forms.
            Forms.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            // These registrations happen before App is constructed, so the shared code can resolve
            // these interfaces from its constructor onward.
            DependencyService.Register<ILocalize, Localize_Droid>();
            DependencyService.Register<IPhoneCall, PhoneCall_Droid>();
            DependencyService.Register<IOpenAppGeneric, OpenAppGeneric_Droid>();
            DependencyService.Register<IExternalStorage, ExternalStorage_Droid>();
            DependencyService.Register<IBatteryInfo, BatteryImplementation>();

            var metriche = Resources.DisplayMetrics;
            var dispositivo = new AndroidProviderInfoUtente(metriche, this);
            var uow = new UnitOfWork(new XamarinLocalProvider(), dispositivo);

            StatusBarHelper.DecorView = Window.DecorView;
            // Width and height are kept in density-independent units, e.g. 1080 pixels at density
            // 2.625 gives about 411.4.
            App.ScreenWidth = metriche.WidthPixels / metriche.Density;
            App.ScreenHeight = metriche.HeightPixels / metriche.Density;

            // Creating a channel whose id already exists changes nothing on Android, so this can
            // safely run on every OnCreate.
            CreaCanaleNotifiche();

            // A plain launcher start has no such extra, so App receives null and opens no
            // notification item.
            LoadApplication(new App(uow, Intent?.GetStringExtra(ChiaveInfoApertura)));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            RispostaPermessoAccessFineLocationRicevuta?.Invoke(this, new PermissionResultEventArgs(requestCode, permissions, grantResults));
        }

        /// <summary>
        /// The channel of the location service's ongoing notification; channels exist from API 26.
        /// </summary>
        private void CreaCanaleNotifiche()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            var canale = new NotificationChannel(MyFirebaseMessagingService.CHANNEL_ID_SERVICE, "Servizio localizzazione", NotificationImportance.Low);
            var gestore = (NotificationManager)GetSystemService(NotificationService);
            gestore.CreateNotificationChannel(canale);
        }
    }
}
