/*
 * Asynchronous contract for saving a video's bytes under a given file name.
 */
using System.Threading.Tasks;

namespace GarveLor.Helpers
{
    public interface IExternalStorage
    {
        Task<bool> SaveVideo(string fileName, byte[] content);
    }
}
