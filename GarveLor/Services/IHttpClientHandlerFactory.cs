/*
 * Factory contract that supplies an HttpClientHandler and leaves its configuration to
 * implementations.
 */
using System.Net.Http;

namespace GarveLor.Services
{
    public interface IHttpClientHandlerFactory
    {
        HttpClientHandler GetHttpClientHandler();
    }
}
