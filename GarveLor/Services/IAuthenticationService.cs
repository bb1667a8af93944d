/*
 * Authentication contract with async login, logout and token retrieval, a status flag, and a
 * bypass.
 */
using System.Threading.Tasks;

namespace GarveLor.Services
{
    public interface IAuthenticationService
    {
        Task<bool> AuthenticateAsync();

        Task<bool> LogoutAsync();

        Task<string> GetTokenAsync();

        bool IsAuthenticated { get; }

        void BypassAuthentication();
    }
}
