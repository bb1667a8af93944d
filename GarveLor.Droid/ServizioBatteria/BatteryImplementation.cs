using Android.Content;
using Android.OS;
using GarveLor.Helpers;
using Xamarin.Forms;


namespace GarveLor.Droid.ServizioBatteria
{
    public class BatteryImplementation : IBatteryInfo
    {

        /// <summary>
        /// Returns true when the package named here is exempt from battery optimizations, despite
        /// what the method name suggests.
        /// </summary>
        public bool CheckIsEnableBatteryOptimizations()
        {
            PowerManager powManager = (PowerManager)Android.App.Application.Context.GetSystemService(Context.PowerService);
            bool isIgnoringBatteryOptimizations = powManager.IsIgnoringBatteryOptimizations("torlerix_mobile.torlerix_mobile");
            return isIgnoringBatteryOptimizations;
        }

        /// <summary>
        /// Opens the system list of battery-optimization settings. The user picks the app there.
        /// </summary>
        public void StartSetting()
        {
            var intent = new Intent();
            intent.SetAction(Android.Provider.Settings.ActionIgnoreBatteryOptimizationSettings);
            Forms.Context.StartActivity(intent);
        }
    }
}
