/*
 * Defines the application-wide session object. It holds the online context, the local provider and
 * the device provider, plus user state: username, operator flag, company name, and the
 * initialisation and connectivity flags. It raises InternetPresente with a bool. Init receives
 * credentials, address, company name, tokens, protocol version and the operator flag. The other
 * members handle logout, starting the location logic, resolving a local file path and checking
 * host updates.
 */
using System;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IUnitOfWork
    {
        #region Metodi
        Task Init(string username, string password, string indirizzo, string nomeazienda, string accessToken, string refreshToken, int versioneProtocollo, bool isOperatore);
        Task Logout();
        Task StartLogicaLocation();
        /// <summary>
        /// Takes the same three arguments as ILocalDataProvider.GetFinalPathPlusData and returns a
        /// path string.
        /// </summary>
        Task<string> OttieniPercorsoLocale(Guid idRiferimentoAggiuntivo, string url, string nomeFileOriginale);
        Task ControllaAggiornamentiHost(ModelProject.DatiAccesso dati);

        #endregion  Metodi

        #region Proprietà

        #region Proprietà utente
        string Username { get; set; }
        bool Inizializzato { get; set; }
        bool IsOperatore { get; set; }
        bool InternetFunzionante { get; set; }
        #endregion  Proprietà utente

        #region Proprietà provider
        IDataProvider ContestoOnline { get; set; }
        ILocalDataProvider ProviderLocale { get; set; }
        IProviderInfoDispositivo ProviderDevice { get; set; }
        #endregion  Proprietà provider

        #region Proprietà per impostazioni aziendali
        string NomeAzienda { get; set; }
        #endregion  Proprietà per impostazioni aziendali

        #endregion  Proprietà

        #region Eventi
        event InternetPresenteHandler InternetPresente;
        #endregion  Eventi
    }
}
