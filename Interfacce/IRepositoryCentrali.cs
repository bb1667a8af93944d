/*
 * Defines access to centrali and the data tied to each one: sensor groups, sensors, users,
 * contacts, equipment, outputs, cameras and deadlines. It also offers the catalogues of centrale
 * models and communication peripheral types. Most lookups take a centrale Guid and return a Task.
 * The two setters, SetCentraliUtente and SetGruppiCentrale, are synchronous and void.
 */
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryCentrali
    {
        #region Metodi get centrali
        Task<bool> CheckHasCentrali();
        /// <summary>
        /// idCliente is optional and defaults to null.
        /// </summary>
        Task<List<CentraleListItem>> GetCentraliUtente(Guid? idCliente = null);
        Task<CentraleEsportata> GetCentrale(Guid idCentrale);
        Task<List<GruppoSensoriEsportato>> GetGruppiSensoriCentrale(Guid idCentrale);
        void SetCentraliUtente(List<CentraleEsportata> centrali);
        void SetGruppiCentrale(List<GruppoSensoriEsportato> gruppi, Guid idCentrale);
        Task<List<UtenteCentraleEsportato>> GetUtentiCentrale(Guid idCentrale);
        Task<List<ContattoEsportato>> GetContattiCentrale(Guid idCentrale);
        Task<List<string>> GetAttrezzaturaCentrale(Guid idCentrale);
        /// <summary>
        /// Keyed by group Guid, whereas GetSensoriCentrale is keyed by centrale Guid.
        /// </summary>
        Task<List<SensoreEsportato>> GetSensoriGruppo(Guid idGruppo);
        Task<List<SensoreEsportato>> GetSensoriCentrale(Guid idCentrale);
        Task<List<ModelloCentraleEsportato>> GetModelliCentrali();
        Task<List<UscitaEsportata>> GetUsciteCentrale(Guid idCentrale);
        Task<List<TelecameraEsportata>> GetTelecamereCentrale(Guid idCentrale);
        Task<List<TipoPerifericaComunicazioneEsportata>> GetTipoPerifericaComunicazione();
        Task<List<ScadenzaCentraleEsportata>> GetScadenze(Guid idCentrale);
        #endregion  Metodi get centrali
    }
}
