// Does Android's part for the app (stands in for the launcher): starts MainActivity as a tap on
// its icon would, or as a tap on a notification when the first argument is the notification's
// text ("EVE:<guid>" …), then keeps the app running until standard input closes. Standard input
// answers the app's dialogs and stands in for the touch screen (Schermo).
using System.Threading.Tasks;
using Android.Content;
using GarveLor.Droid;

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

        await chiusura;
    }
}
