/*
 * Defines access to company data. It stores and reads the exported company list, the current
 * company's data and the app parameters. It uploads the icon and logo as byte arrays and exposes
 * an event raised on company updates.
 */
using ModelProject;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryAziende
    {
        #region Eventi
        event AziendeAggiornateHandler AziendeAggiornate;
        #endregion  Eventi

        #region Metodi get aziende
        Task SetAziende(List<AziendaEsportata> aziende);
        Task<List<AziendaEsportata>> GetAziendeTorlerix();
        Task<DatiAzienda> GetDatiAzienda();
        Task<ParametriApp> GetParametriApp();
        #endregion  Metodi get aziende
        Task<string> UpdateLoghi(byte[] icona, byte[] logo);
    }
}
