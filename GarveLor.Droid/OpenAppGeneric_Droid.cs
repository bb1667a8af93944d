using Android.Content;
using GarveLor.Helpers;

namespace GarveLor.Droid
{
    /// <summary>
    /// Opens the address in the app the system chooses for it (browser, player…).
    /// </summary>
    public class OpenAppGeneric_Droid : IOpenAppGeneric
    {
        public void OpenApp(string uri)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
