using System;
using System.IO;
using System.Threading.Tasks;
using GarveLor.Helpers;

namespace GarveLor.Droid
{
    /// <summary>
    /// Saves videos in the phone's public Movies folder.
    /// </summary>
    public class ExternalStorage_Droid : IExternalStorage
    {
        /// <summary>
        /// Any exception while finding the folder or writing the file gives false instead of being
        /// thrown; the work runs synchronously before the task is returned.
        /// </summary>
        public Task<bool> SaveVideo(string fileName, byte[] content)
        {
            try
            {
                var cartella = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryMovies).AbsolutePath;
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(cartella);
                // A file with the same name is overwritten.
                File.WriteAllBytes(Path.Combine(cartella, fileName), content);
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }
    }
}
