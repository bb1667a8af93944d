/*
 * Defines the device-information provider, exposed by IUnitOfWork as ProviderDevice. It raises
 * events for receiving and sending the push token, for location updates and for incoming
 * notifications. It starts and stops location logic, reads the current position and handles
 * location permissions. It also exposes phone details, which are read-only apart from
 * IdentificativoTelefono and InTest. The TipoPiattaforma enum supplies the numeric codes for
 * SistemaOperativo.
 */
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using System;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IProviderInfoDispositivo
    {
        #region Eventi
        event RicevutoTokenDeviceHandler RicevutoTokenDevice;
        event RicevutaLocationHandler RicevutaLocation;
        event InviatoTokenDeviceHandler InviatoTokenDevice;
        /// <summary>
        /// NotificaRicevutaHandler returns bool. When several handlers are attached, invoking the
        /// event yields only the last handler's return value.
        /// </summary>
        event NotificaRicevutaHandler NotificaRicevuta;
        #endregion  Eventi

        #region Metodi

        #region Logica location
        Task StartLocationLogic();
        Task StopLocationLogic();
        #endregion  Logica location


        #region Token dispositivo
        /// <summary>
        /// Synchronous, while GetInfoLocalizzazione next to it is awaited.
        /// </summary>
        InformazioniTelefonoEsportate GetTokenPiattaforma();
        Task<InfoLocalizzazione> GetInfoLocalizzazione();
        #endregion  Token dispositivo

        #endregion Metodi
        #region Dettagli chiamata
        string TokenNotifiche { get; }
        DateTime? ScadenzaToken { get; }
        int SistemaOperativo { get; }// Vedi TipoPiattaforma
        string DettagliGrafici { get; }
        string VersioneSistemaOperativo { get; }
        string Telefono { get; }
        string DettagliUtente { get; }
        bool TokenRicevuto { get; }
        #endregion  Dettagli chiamata

        #region Proprietà
        /// <summary>
        /// Only this property and InTest have setters; every detail property above is get-only.
        /// </summary>
        string IdentificativoTelefono { get; set;}
        bool InTest { get; set; }
        #endregion  Proprietà
        #region Metodi per location

        Task<PosizioneCorrente> GetPosizioneCorrente();
        Task<bool> EseguiLogicaPermessi();
        Task<bool> LogicaPermessiOk();
        #endregion  Metodi per location
    }

    public enum TipoPiattaforma
    {
        /// <summary>
        /// Values start at 1, so a SistemaOperativo of 0 matches no member.
        /// </summary>
        Windows = 1,
        Android = 2,
        Apple = 3
    }
}
