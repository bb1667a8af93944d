using System.Security.Cryptography;
using System.Text;

namespace CrittografiaMobileStandardProject
{
    /// <summary>
    /// AES-256 in CBC mode with PKCS7 padding over the UTF-8 bytes of the text. The key is the
    /// SHA-256 of the UTF-8 key string, the IV the first 16 bytes of the MD5 of the same string,
    /// so a text and a key always give the same bytes and the server can recompute them.
    /// </summary>
    public class CrittografiaMobileStandard
    {
        public byte[] EseguiCrittografiaAes(string testo, string chiave)
        {
            byte[] chiaveBytes = Encoding.UTF8.GetBytes(chiave);
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = sha.ComputeHash(chiaveBytes);
                var iv = new byte[16];
                System.Array.Copy(md5.ComputeHash(chiaveBytes), iv, 16);
                aes.IV = iv;
                using (var cifratore = aes.CreateEncryptor())
                {
                    byte[] dati = Encoding.UTF8.GetBytes(testo);
                    return cifratore.TransformFinalBlock(dati, 0, dati.Length);
                }
            }
        }
    }
}
