using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using MobileDAL;
using ModelProject;
using ProgettoFileLocaliXamarin;

namespace GarveLor.Droid
{
    /// <summary>
    /// Restarts the location service after boot and at each 12 h alarm of the service
    /// (com.torlerix.nexservice), when the saved account is an operator's.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = true)]
    [IntentFilter(new[] { Intent.ActionBootCompleted, "com.torlerix.nexservice" })]
    public class BootReceiver : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {
            if (!await CredenzialiLocaliOk())
            {
                return;
            }

            var servizio = new Intent("com.torlerix.nexservice");
            servizio.SetPackage(context.PackageName);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                context.StartForegroundService(servizio);
            }
            else
            {
                context.StartService(servizio);
            }
        }

        /// <summary>
        /// True only for an operator: a stored IsOperatore decides without any network call; the
        /// server login is asked only when it is null. Missing or unsaved credentials give false.
        /// </summary>
        public static async Task<bool> CredenzialiLocaliOk()
        {
            DatiAccesso credo = await new XamarinLocalProvider().GetCredenziali();

            if (credo == null || !credo.Salvate)
            {
                return false;
            }

            if (credo.IsOperatore.HasValue)
            {
                return credo.IsOperatore.Value;
            }

            EsitoLogin loginTry = await new UnitOfWork(null, null).ContestoOnline.IsLoginValid(credo.Username, credo.Password, credo.Host, credo.Protocollo, credo.AccessToken, credo.RefreshToken);
            return loginTry != null && loginTry.Riuscito && loginTry.Utente.IsOperatore;
        }
    }
}
