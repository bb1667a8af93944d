/*
 * Asynchronously reads a named configuration value, optionally from the sensitive configuration
 * instead.
 */
using System.Threading.Tasks;

namespace GarveLor.Services
{
    public interface IConfigFetcher
    {
        Task<string> GetAsync(string configElementName, bool readFromSensitiveConfig = false);
    }
}
