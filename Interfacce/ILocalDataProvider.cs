/*
 * Defines storage local to the device, exposed by IUnitOfWork as ProviderLocale. It covers phone
 * information, saved credentials, the company list, user filter settings, file handling for
 * downloaded images, and writing files from base64 content. Most members are asynchronous. The
 * only synchronous ones are SetFiltraggio, GetExtensionFromBase64 and GetRootFolder.
 */
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface ILocalDataProvider
    {
        #region Dati del telefono
        Task<ModelProject.InformazioniTelefonoLocali> GetInfoTelefonoLocali();
        Task SetInfoTelefonoLocali(ModelProject.InformazioniTelefonoLocali dati);
        #endregion  Dati del telefono

        #region Credenziali
        Task<DatiAccesso> GetCredenziali();
        Task<List<AziendaEsportata>> GetAziende();

        Task SetCredenziali(DatiAccesso dati);
        Task SetAziende(List<AziendaEsportata> aziende);
        #endregion  Credenziali

        #region Filtraggio
        /// <summary>
        /// Synchronous and void, while the matching getter GetFiltraggio returns a Task.
        /// </summary>
        void SetFiltraggio(ImpostazioniUtente infoFiltraggio);
        Task<ImpostazioniUtente> GetFiltraggio();
        #endregion  Filtraggio

        #region Metodi per immagini
        /// <summary>
        /// Takes the same three arguments as CheckFinalPathPlusData; this one yields a path string,
        /// the other yields a bool.
        /// </summary>
        Task<string> GetFinalPathPlusData(Guid idRiferimentoAggiuntivo, string url, string nomeFileOriginale);
        Task<bool> PathExist(string pathDestination);
        Task<bool> CheckFinalPathPlusData(Guid idRiferimentoAggiuntivo, string url, string nomeFileOriginale);
        Task SaveData(byte[] datiScaricati, string pathDestination);

        /// <summary>
        /// The extension is passed separately here, while GetExtensionFromBase64 derives an
        /// extension string from base64 content without awaiting.
        /// </summary>
        Task WriteFileFromBase64(string nome, string base64, string extension);
        string GetExtensionFromBase64(string base64);
        #endregion  Metodi per immagini

        #region Metodi per files
        string GetRootFolder();
        Task EliminaFile(string file);
        #endregion
    }
}
