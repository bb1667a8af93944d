/*
 * Defines intervention operations. It offers catalogue lookups for articles, technicians,
 * maintenance, cause types, ticket types and intervention types. It also sends reports, creates
 * interventions, reads updates, computes distance and time estimates, checks whether an
 * intervention can be taken on, and applies operator actions. Every member returns a Task.
 */
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryInteventi
    {
        Task<List<ArticoloEsportato>> GetArticoli();
        Task<List<CollegaEsportato>> GetTecnici();
        Task<List<ManutenzioneEsportata>> GetManutenzioni();
        Task<List<TipologiaCausaleInterventoEsportata>> GetTipologieCausale();
        Task<List<string>> GetIndirizziEmailSuggeriti(Guid idIntervento);
        Task<string> InviaRelazioneIntervento(RelazioneSerializzabile rel);
        Task<List<TipoTicketEsportato>> GetTipoTicket();
        Task<List<AggiornamentoInterventoEsportato>> GetAggiornamentiIntervento(Guid idIntervento);
        Task<string> NuovoIntervento(ModelProject.Bidirezionalita.NuovoIntervento intervento);
        Task<List<TipoInterventoEsportato>> GetTipiIntervento();
        /// <summary>
        /// This overload computes the distance for one intervention, chosen by Guid, and returns a
        /// single result. The next overload takes a parameter object and returns a list.
        /// </summary>
        Task<InformazioniDistanzaEsportate> GetDistanzaIntervento(Guid idIntervento, TicketEnumerazioni.CalcolaDistanza tipoCalcolo, JalleNix.TipoMetodologiaSvolgimento tipoMetodologiaSvolgimento, bool ignoraSedeTecnico);
        Task<List<InformazioniDistanzaEsportate>> GetDistanzaIntervento(ModelProject.Bidirezionalita.ParametriRichiestaDistanzaIntervento parametri);
        Task<InformazioniTempoInterventoEsportate> GetTempoIntervento(Guid idIntervento);
        Task<InformazioniPresaInCaricoEsportate> GetPossibilitaPresaInCaricoIntervento(Guid idIntervento);
        /// <summary>
        /// commento is optional and defaults to null. ConcludiOperatoreIntervento instead takes a
        /// whole command object.
        /// </summary>
        Task<string> SetOperazioneOperatoreIntervento(Guid idIntervento, TicketEnumerazioni.OperazioneOperatoreIntervento operazione, string commento = null);
        Task<string> ConcludiOperatoreIntervento(ModelProject.Bidirezionalita.ConcludiOperatoreIntervento comando);

    }
}
