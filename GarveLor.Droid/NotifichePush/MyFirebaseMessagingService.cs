namespace GarveLor.Droid.NotifichePush
{
    /// <summary>
    /// The notification side of the app; MainActivity creates its channel, which the location
    /// service's ongoing notification uses.
    /// </summary>
    public class MyFirebaseMessagingService
    {
        public const string CHANNEL_ID_SERVICE = "garvelor_servizio";
    }
}
