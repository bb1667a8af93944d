/*
 * Declares two separate contracts that share the same OpenApp method taking a URI string.
 */
namespace GarveLor.Helpers
{
    public interface IOpenAppGeneric
    {
        void OpenApp(string uri);
    }


    public interface IRtspStream
    {
        void OpenApp(string uri);
    }
}
