// Stand-in for AndroidX.Core (ActivityCompat, ContextCompat): permissions are checked against,
// and granted on, the device of Android.Headless.DeviceState.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Headless;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>Asks the user (a "permission" dialog, Android.Headless.Ui) and reports to the activity.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
            => DeviceState.RequestPermissions(activity, permissions, requestCode);
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission)
            => DeviceState.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
    }
}
