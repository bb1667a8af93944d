using Android.Content;
using GarveLor.Helpers;

namespace GarveLor.Droid
{
    /// <summary>
    /// Opens the phone's dialer on the number; the user starts the call there.
    /// </summary>
    public class PhoneCall_Droid : IPhoneCall
    {
        public void MakeQuickCall(string PhoneNumber, string Name)
        {
            var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + PhoneNumber));
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
