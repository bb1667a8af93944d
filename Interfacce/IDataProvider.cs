/*
 * Defines the online data context, exposed by IUnitOfWork as ContestoOnline. It has one settable
 * repository property per data area: commands, history, centrali, clients, companies, users,
 * interventions and vehicles. Besides those properties it declares the login, initialisation and
 * context-clearing members. Both Login overloads return a tuple holding an access token and a
 * refresh token. Init and IsLoginValid take those tokens back as arguments, together with a
 * protocol number of the same kind as the Protocollo property.
 */
using ModelProject;
using JalleNix;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IDataProvider
    {
        #region Proprietà
        int Protocollo { get; set; }
        ModelProject.DatiAzienda DatiAzienda { get; set; }
        IRepositoryComandi RepositoryComandi { get; set; }
        IRepositoryStorici RepositoryStorici { get; set; }
        IRepositoryCentrali RepositoryCentrali { get; set; }
        IRepositoryClienti RepositoryClienti { get; set; }
        IRepositoryAziende RepositoryAziende { get; set; }
        IRepositoryUtenti RepositoryUtenti { get; set; }
        IRepositoryInteventi RepositoryInteventi { get; set; }
        IRepositoryVeicoli RepositoryVeicoli { get; set; }
        #endregion  Proprietà

        #region Metodi obbligatori
        Task<EsitoLogin> IsLoginValid(string username, string password, string host, int protocollo, string accessToken = null, string refreshToken = null);
        /// <summary>
        /// Takes no credentials, unlike the overload below, so whatever it logs in with is not
        /// supplied by the caller.
        /// </summary>
        Task<(LoginWithCredentialsResult, string accessToken, string refreshToken)> Login();
        Task<(LoginWithCredentialsResult, string accessToken, string refreshToken)> Login(string username, string password, string host);
        /// <summary>
        /// inizializzaParametriApplicazione defaults to true, so a caller must pass false
        /// explicitly to turn it off.
        /// </summary>
        Task Init(string username, string password, string host, string accessToken, string refreshToken, int protocollo, bool inizializzaParametriApplicazione = true);
        void PulisciContesto();

        /// <summary>
        /// Returns a nullable bool, which gives callers a third outcome besides true and false.
        /// </summary>
        Task<bool?> IsAccountValid();
        #endregion 
    }
}
