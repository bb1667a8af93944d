/*
 * Defines command operations on a centrale. These cover listing and executing commands, closing
 * technical alarms, creating a centrale, changing or testing its communication peripheral, adding
 * notes, and managing command codes. It also finds colleagues for a username and position. Most
 * actions return a string. The exceptions are the peripheral test, which returns
 * EsitoTestComunicazioneCentrale, ChiudiAllarmeTecnico, which returns a nullable bool, and the
 * getters, which return collections.
 */
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using ModelProject.Bidirezionalita;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryComandi
    {
        #region Comandi centrale
        /// <summary>
        /// Both this method and EseguiComandoCentrale take isOperatore as their first argument,
        /// next to the centrale Guid.
        /// </summary>
        Task<List<Comando>> GetComandiCentrale(bool isOperatore, Guid idCentrale);
        /// <summary>
        /// tipoRichiestaCodice and tipoElaborazione are nullable ints, so callers can pass null for
        /// them. identificativoTelefono is an explicit string argument rather than read from a
        /// provider.
        /// </summary>
        Task<string> EseguiComandoCentrale(bool isOperatore, Guid idCentrale, string codice, string parametro, int tipoComando, string parametroScelto, string usernameCodice, int? tipoRichiestaCodice, int? tipoElaborazione, string identificativoTelefono);
        Task<bool?> ChiudiAllarmeTecnico(Guid idCentrale, Guid idStoricoEvento, string commento, byte riserva);

        /// <summary>
        /// The peripheral arguments, from tipoPeriferica through telefonoCentrale, match those of
        /// ModificaPerifericaComunicazione apart from nesting. cliente is a nullable Guid, and
        /// nomeCliente is a separate string argument.
        /// </summary>
        Task<string> EseguiCreazioneCentrale(string nomeCentrale, string indirizzo, bool idPersonalizzato,
            bool mettiInTest, bool codiceInstallatoreSpecifico, string idCentrale, int minutiTest, string codiceInstallatore, bool impostaNote, string note, ModelloCentraleEsportato modello
            , Guid? cliente, TipoPerifericaComunicazioneEsportata tipoPeriferica, string username, string password, string codice, int porta, string imei, string seriale, bool interrogazioneMassiva, string ipStatico, bool ignoraEventi, string apn, string centroMessaggi, string telefonoCentrale, string nomeCliente);

        Task<string> ModificaPerifericaComunicazione(Guid idCentrale, TipoPerifericaComunicazioneEsportata tipoPerifericaComunicazioneSelezionata, ModelloCentraleEsportato modello, string username, string password, string codice, int porta, string imei, string seriale, bool interrogazioneMassiva, string ipStatico, bool ignoraEventi, string apn, string centroMessaggi, string telefonoCentrale);

        /// <summary>
        /// Needs only the centrale Guid and returns a structured result instead of a string.
        /// </summary>
        Task<LibreriaComunicazioneComandi.ModelliComandi.EsitoTestComunicazioneCentrale> TestPerifericaComunicazione(Guid idCentrale);

        Task<string> AggiungiNota(Guid idCentrale, string nota);
        Task<string> CambioCodiceComandi(Guid idCentrale, string codiceVecchio, string codiceNuovo, Guid idCodice);
        Task<List<UtenteComandiEsportato>> GetCodiciComandiCentrale(Guid idCentrale);
        #endregion  Comandi centrale
        #region Comandi azienda
        /// <summary>
        /// Latitude and longitude are nullable. The result is an IEnumerable, unlike the List
        /// returned by the other getters.
        /// </summary>
        Task<System.Collections.Generic.IEnumerable<CollegaEsportato>> GetColleghi(string username, double? latitudine, double? longitudine);
        #endregion  Comandi azienda

    }
}
