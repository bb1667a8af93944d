/*
 * Defines event-history access for a centrale. It fetches events from a start time, over a span
 * bounded by two dates, or older than the first loaded event. It also reads a single event and its
 * extra details and stores a list of events. Finally it gets and sets the user filter settings,
 * with the same signatures declared in ILocalDataProvider.
 */
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryStorici
    {
        Task<List<StoricoEventoEsportato>> GetEventiCentrale(Guid idCentrale, DateTime partenza);
        Task<List<StoricoEventoEsportato>> GetEventiCentralePeriodo(Guid idCentrale, DateTime importante, DateTime vecchi);
        /// <summary>
        /// idCentrale is optional and defaults to null, so an event can be requested by its Guid
        /// alone.
        /// </summary>
        Task<StoricoEventoEsportato> GetEvento(Guid idEvento, Guid? idCentrale = null);
        Task<InformazioniStoricoEventoEsportato> GetInformazioniAggiuntiveStoricoEventi(Guid idCentrale, Guid idEvento);
        void SetEventiCentrale(Guid idCentrale, List<StoricoEventoEsportato> eventi);
        void SetFiltraggio(ImpostazioniUtente infoFiltraggio);
        Task<ImpostazioniUtente> GetFiltraggio();
        Task<List<StoricoEventoEsportato>> GetEventiVecchiCentrale(Guid idCentrale, DateTime primoStorico);
    }
}
