/*
 * Defines user-related operations. These cover login and token refresh, tickets and reports,
 * interventions, patrol passages, registering the device token and location, saved credentials,
 * and operator permission requests. LoginFromRefreshToken returns an access and refresh token pair
 * of the same shape as the tuples from IDataProvider.Login. Most members return a Task.
 * SetSegnalazioni and SetTokenDispositivo are synchronous and void.
 */
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryUtenti
    {
        Task<EsitoLogin> GetEsitoLogin();
        Task<(string accessToken, string refreshToken)> LoginFromRefreshToken();
        Task<EsitoLoginApp> Login(string username, string password, string host);
        Task ConfermaLetturaMessaggioAccesso();

        void SetSegnalazioni(List<SegnalazioneEsportata> segnalazioni);
        /// <summary>
        /// Defaults tipoSelezionato to 0 and visibileCliente to true. NuovoTicket takes the same
        /// leading arguments but requires both values explicitly and adds a list of attachments.
        /// </summary>
        Task<string> SendSegnalazioni(Guid? idCentrale, string messaggio, string titolo, Guid? idStorico, bool utenteFinale, string nomeUtenteDichiarato, Guid? idTicket, int tipoSelezionato = 0, bool visibileCliente = true);
        Task<string> NuovoTicket(Guid? idCentrale, string messaggio, string titolo, Guid? idStorico, bool utenteFinale, string nomeUtenteDichiarato, Guid? idTicket, int tipoSelezionato, bool visibileCliente, List<AllegatoTicketEsportato> allegati);
        Task<List<TicketEsportato>> GetTicketCentrale(Guid idCentrale);
        Task<List<TicketEsportato>> GetTicketCliente(Guid idCliente);
        Task<TicketEsportato> GetTicket(Guid idTicket);
        Task<List<InterventoEsportato>> GetInterventiCentrale(Guid idCentrale);
        /// <summary>
        /// soloAssegnatiAMe defaults to false, while visualizzaChiusi has no default and must
        /// always be passed.
        /// </summary>
        Task<List<InterventoEsportato>> GetInterventiCliente(bool visualizzaChiusi, bool soloAssegnatiAMe = false);
        Task<List<InterventoEsportato>> GetPianificaOperatore(Guid idOperatore);

        Task<List<InterventoEsportato>> GetInterventiClienti(Guid? idCliente = null);
        Task<EsitoPassaggioPattuglia> CreaPassaggioPattuglia(double? latitudine, double? longitudine, Guid idCentrale);
        /// <summary>
        /// This is the only getter here whose list comes wrapped in ApiResult; distanzaMassima
        /// defaults to 5.
        /// </summary>
        Task<ApiResult<List<InterventoEsportato>>> GetInterventiVicini(double latitudine, double longitudine, double distanzaMassima = 5);
        Task<InterventoEsportato> GetIntervento(Guid idIntervento);
        Task<string> SetTicketLetto(Guid idTicket);
        /// <summary>
        /// commento defaults to an empty string, not null as in
        /// IRepositoryInteventi.SetOperazioneOperatoreIntervento.
        /// </summary>
        Task<string> SetAggiornamentoIntervento(Guid idIntervento, TicketEnumerazioni.StatoIntervento stato, string commento = "");
        void SetTokenDispositivo(InformazioniTelefonoEsportate token);
        Task SetNotificheTokenDispositivo(InformazioniTelefonoEsportate token, bool abilita);
        Task EseguiLogoutSmartphone(InformazioniTelefonoEsportate token);
        Task<bool> InviaUnDiLaTua(DiLaTuaEsportata latua);
        Task<bool> SetLocalizzazioneDispositivo(InfoLocalizzazione localizzazione);

        /// <summary>
        /// Returns a success flag paired with a string instead of a bare bool. It takes the
        /// IUnitOfWork as an extra argument.
        /// </summary>
        Task<(bool, string)> SetLocalizzazioneDispositivoConErrore(InfoLocalizzazione localizzazione, IUnitOfWork uow);

        Task<bool> IsDatiSalvati();
        Task<DatiAccesso> GetCredenziali();
        Task SetCredenziali(DatiAccesso dati);
        Task SetDatiSalvati(bool salvato);
        Task<string> RichiediPermessoOperatore(ModelProject.Bidirezionalita.RichiestaPermessoOperatore richiesta);
        /// <summary>
        /// idOperatore is nullable; tuttiGliOperatori defaults to false and daData to null.
        /// </summary>
        Task<List<PermessoOperatoreEsportato>> GetPermessiRichiestiOperatore(Guid? idOperatore, bool tuttiGliOperatori = false, DateTime? daData = null);
        Task<PermessoOperatoreEsportato> GetPermessoOperatore(Guid idPermesso);
        Task<bool> EliminaPermessoOperatore(Guid idPermesso);
    }
}
