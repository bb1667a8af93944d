namespace GarveLor.Droid.NotifichePush
{
    /// <summary>
    /// Holds the device's push-notification token. No Firebase service runs here, so a token
    /// arrives only through OnNuovoToken; until then there is none (null).
    /// </summary>
    public class MyFirebaseIIDService
    {
        private static string _tokenAttuale;

        public static string GetTokenAttuale()
        {
            return _tokenAttuale;
        }

        /// <summary>A new token for this device: kept, and passed to the device provider.</summary>
        public static void OnNuovoToken(string token)
        {
            _tokenAttuale = token;
            AndroidProviderInfoUtente.Istanza?.SetTokenNotifiche(token);
        }
    }
}
