/*
 * Login outcomes. EsitoLogin carries the user, a success flag, a numeric result code, a message
 * and an access token, while EsitoLoginApp pairs a LoginWithCredentialsResult with optional access
 * and refresh tokens held in public fields.
 */
using JalleNix;

namespace ModelProject
{
    public class EsitoLogin
    {
        public UtenteEsportato Utente { get; set; }
        public bool Riuscito { get; set; }
        public int CodiceRisultato { get; set; }
        public string Messaggio { get; set; }

        /// <summary>
        /// Might be empty if it's not a web request
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Failure default: code -1, no user and no message; AccessToken is also left null.
        /// </summary>
        public static EsitoLogin NewEsitoNegativo() {
            return new EsitoLogin
            {
                CodiceRisultato = -1,
                Messaggio = null,
                Riuscito = false,
                Utente = null
            };
        }
    }

    public class EsitoLoginApp
    {
        public LoginWithCredentialsResult result;
        public string accessToken;
        public string refreshToken;

        /// <summary>
        /// The success argument is stored in result; both tokens default to null when omitted.
        /// </summary>
        public EsitoLoginApp(LoginWithCredentialsResult success, string accessToken = null, string refreshToken = null)
        {
            this.result = success;
            this.accessToken = accessToken;
            this.refreshToken = refreshToken;
        }
    }
}
