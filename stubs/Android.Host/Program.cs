// Does Android's part for the app (stands in for the launcher): starts MainActivity as a tap on
// its icon would, or as a tap on a notification when the first argument is the notification's
// text ("EVE:<guid>" …), hands the app a new push token as Google Play services do, then keeps
// the app running until standard input closes. Standard input answers the app's dialogs and
// stands in for the touch screen and the GPS (Schermo).
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Headless;
using GarveLor.Droid;
using GarveLor.Droid.NotifichePush;

internal static class Program
{
    private static async Task Main(string[] args)
    {
        var chiusura = Schermo.LeggiAsync();

        var intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
        if (args.Length > 0)
            intent.PutExtra(MainActivity.ChiaveInfoApertura, args[0]);

        var activity = new MainActivity { Intent = intent };
        await activity.PerformCreate();
        await activity.PerformStart();
        await activity.PerformResume();
        await Ui.RunAsync(() => MyFirebaseIIDService.OnNuovoToken("fcm-" + Guid.NewGuid().ToString("N")));

        await chiusura;
    }
}
