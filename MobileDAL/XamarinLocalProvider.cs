using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ModelProject;
using Newtonsoft.Json;

namespace ProgettoFileLocaliXamarin
{
    /// <summary>
    /// Storage on the phone: JSON files (Newtonsoft, default settings) and downloaded files in the
    /// app's data folder, GARVELOR_DATA if set, else LocalApplicationData/GarveLor. The app and the
    /// location service each build one and read the same files.
    /// </summary>
    public class XamarinLocalProvider : Interfacce.ILocalDataProvider
    {
        private const string FileCredenziali = "credenziali.json";
        private const string FileAziende = "aziende.json";
        private const string FileFiltraggio = "filtraggio.json";
        private const string FileInfoTelefono = "infotelefono.json";

        /// <summary>One writer or reader at a time across every instance in the process.</summary>
        private static readonly SemaphoreSlim Accesso = new SemaphoreSlim(1, 1);

        #region Dati del telefono

        public Task<InformazioniTelefonoLocali> GetInfoTelefonoLocali()
        {
            return Leggi<InformazioniTelefonoLocali>(FileInfoTelefono);
        }

        public Task SetInfoTelefonoLocali(InformazioniTelefonoLocali dati)
        {
            return Scrivi(FileInfoTelefono, dati);
        }

        #endregion Dati del telefono

        #region Credenziali

        public Task<DatiAccesso> GetCredenziali()
        {
            return Leggi<DatiAccesso>(FileCredenziali);
        }

        public Task<List<AziendaEsportata>> GetAziende()
        {
            return Leggi<List<AziendaEsportata>>(FileAziende);
        }

        public Task SetCredenziali(DatiAccesso dati)
        {
            return Scrivi(FileCredenziali, dati);
        }

        public Task SetAziende(List<AziendaEsportata> aziende)
        {
            return Scrivi(FileAziende, aziende);
        }

        #endregion Credenziali

        #region Filtraggio

        public void SetFiltraggio(ImpostazioniUtente infoFiltraggio)
        {
            Scrivi(FileFiltraggio, infoFiltraggio).GetAwaiter().GetResult();
        }

        /// <summary>The saved filters; until some are saved, the defaults (nothing hidden).</summary>
        public async Task<ImpostazioniUtente> GetFiltraggio()
        {
            return await Leggi<ImpostazioniUtente>(FileFiltraggio) ?? new ImpostazioniUtente();
        }

        #endregion Filtraggio

        #region Metodi per immagini

        /// <summary>
        /// Dati/&lt;id&gt;/&lt;file name&gt; under the root folder; the name is the original file
        /// name, or the last segment of the url when there is none.
        /// </summary>
        public Task<string> GetFinalPathPlusData(Guid idRiferimentoAggiuntivo, string url, string nomeFileOriginale)
        {
            var nomeFile = Path.GetFileName(string.IsNullOrEmpty(nomeFileOriginale) ? new Uri(url).LocalPath : nomeFileOriginale);
            return Task.FromResult(Path.Combine(GetRootFolder(), "Dati", idRiferimentoAggiuntivo.ToString(), nomeFile));
        }

        public Task<bool> PathExist(string pathDestination)
        {
            return Task.FromResult(File.Exists(pathDestination) || Directory.Exists(pathDestination));
        }

        public async Task<bool> CheckFinalPathPlusData(Guid idRiferimentoAggiuntivo, string url, string nomeFileOriginale)
        {
            return File.Exists(await GetFinalPathPlusData(idRiferimentoAggiuntivo, url, nomeFileOriginale));
        }

        public Task SaveData(byte[] datiScaricati, string pathDestination)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(pathDestination));
            File.WriteAllBytes(pathDestination, datiScaricati);
            return Task.CompletedTask;
        }

        /// <summary>Writes the decoded bytes to &lt;nome&gt;&lt;extension&gt; in the root folder.</summary>
        public Task WriteFileFromBase64(string nome, string base64, string extension)
        {
            File.WriteAllBytes(Path.Combine(GetRootFolder(), nome + extension), Convert.FromBase64String(base64));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The extension (with its dot) of the image or document the Base64 text encodes, read
        /// from its first bytes; an empty string when they are not known.
        /// </summary>
        public string GetExtensionFromBase64(string base64)
        {
            if (base64.StartsWith("iVBORw0KGgo")) return ".png";
            if (base64.StartsWith("/9j/")) return ".jpg";
            if (base64.StartsWith("R0lGOD")) return ".gif";
            if (base64.StartsWith("Qk")) return ".bmp";
            if (base64.StartsWith("JVBERi0")) return ".pdf";
            return "";
        }

        #endregion Metodi per immagini

        #region Metodi per files

        public string GetRootFolder()
        {
            var cartella = Environment.GetEnvironmentVariable("GARVELOR_DATA");
            if (string.IsNullOrEmpty(cartella))
            {
                cartella = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GarveLor");
            }

            Directory.CreateDirectory(cartella);
            return cartella;
        }

        /// <summary>Deletes the file, given by full path or by name in the root folder, if it exists.</summary>
        public Task EliminaFile(string file)
        {
            var percorso = Path.Combine(GetRootFolder(), file);
            if (File.Exists(percorso))
            {
                File.Delete(percorso);
            }

            return Task.CompletedTask;
        }

        #endregion

        #region Lettura e scrittura JSON

        // The files are read and written on a worker thread, off the caller's (UI) thread; after
        // that nothing resumes on the caller's thread, so SetFiltraggio can wait for its write.
        // A read always returns to its caller first, so a page already set is shown before the
        // stored data arrive.

        private async Task<T> Leggi<T>(string nomeFile)
        {
            await Task.Yield();
            var percorso = Path.Combine(GetRootFolder(), nomeFile);
            await Accesso.WaitAsync().ConfigureAwait(false);
            try
            {
                return await Task.Run(() => File.Exists(percorso) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(percorso)) : default(T)).ConfigureAwait(false);
            }
            finally
            {
                Accesso.Release();
            }
        }

        private async Task Scrivi<T>(string nomeFile, T dati)
        {
            var percorso = Path.Combine(GetRootFolder(), nomeFile);
            await Accesso.WaitAsync().ConfigureAwait(false);
            try
            {
                await Task.Run(() => File.WriteAllText(percorso, JsonConvert.SerializeObject(dati))).ConfigureAwait(false);
            }
            finally
            {
                Accesso.Release();
            }
        }

        #endregion
    }
}
