/*
 * Reads event history for a centrale from the StoricoApi route of the server at the stored host,
 * deserializing each reply into the export types through ConnettoreWeb. Dates are formatted with
 * the invariant "G" pattern and escaped before they go into the query. The history calls pass 240
 * as the timeout argument, while the single-event lookup passes 60. The filter-settings members
 * make no network calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Interfacce;
using ModelProject;
using JalleNix;
using CyroLio;

namespace MobileDAL
{
	public class RepositoryStorici : IRepositoryStorici
	{
		/// <summary>
		/// Base address for every request; assigned once in the constructor.
		/// </summary>
		private readonly string _host;

		public RepositoryStorici(string host)
		{
			_host = host;
		}

		/// <summary>
		/// The "G" pattern with InvariantCulture gives month/day/year, a space and a long time with
		/// colons; EscapeUriString turns that space into %20 and leaves the slashes and colons in
		/// place.
		/// </summary>
		public async Task<List<StoricoEventoEsportato>> GetEventiCentrale(Guid idCentrale, DateTime partenza)
		{
			return
				await ConnettoreWeb.Deserializza<List<StoricoEventoEsportato>>("GetStoricoEventiData",
					"api/StoricoApi", _host, "idCentrale=" + idCentrale + "&data=" + Uri.EscapeUriString(partenza.ToString("G", System.Globalization.CultureInfo.InvariantCulture)), 240,
					statoConnessione: false);
		}

		/// <summary>
		/// Both bounds are encoded as in GetEventiCentrale; importante is sent as data and vecchi
		/// as vecchio.
		/// </summary>
		public async Task<List<StoricoEventoEsportato>> GetEventiCentralePeriodo(Guid idCentrale, DateTime importante,
			DateTime vecchi)
		{
			return
				await ConnettoreWeb.Deserializza<List<StoricoEventoEsportato>>("GetStoricoEventiPeriodoData", "api/StoricoApi", _host, "idCentrale=" + idCentrale + "&data=" + Uri.EscapeUriString(importante.ToString("G", System.Globalization.CultureInfo.InvariantCulture)) + "&vecchio=" + Uri.EscapeUriString(vecchi.ToString("G", System.Globalization.CultureInfo.InvariantCulture)),
					240, statoConnessione: false);
		}

		/// <summary>
		/// A missing idCentrale is sent as Guid.Empty rather than omitted, so the parameter is
		/// always present in the query.
		/// </summary>
		public async Task<StoricoEventoEsportato> GetEvento(Guid idEvento, Guid? idCentrale = null)
		{
			return
				await ConnettoreWeb.Deserializza<StoricoEventoEsportato>("GetEvento", "api/StoricoApi", _host, "idCentrale=" + (idCentrale ?? Guid.Empty) + "&idEvento=" + idEvento, 60, statoConnessione: false);
		}

		public async Task<InformazioniStoricoEventoEsportato> GetInformazioniAggiuntiveStoricoEventi(Guid idCentrale,
			Guid idEvento)
		{
			return
				await
				ConnettoreWeb.Deserializza<InformazioniStoricoEventoEsportato>(
					"GetInformazioniAggiuntiveStoricoEventi", "api/StoricoApi", _host, "idCentrale=" + idCentrale + "&idEvento="
					                                                                                          + idEvento, 240, statoConnessione: false);
		}

		public void SetEventiCentrale(Guid idCentrale, List<StoricoEventoEsportato> eventi)
		{
		}

		public void SetFiltraggio(ImpostazioniUtente infoFiltraggio)
		{
		}

		public async Task<ImpostazioniUtente> GetFiltraggio()
		{
			return new ImpostazioniUtente();
		}

		/// <summary>
		/// Calls the same GetStoricoEventiData action as GetEventiCentrale, with primoStorico as
		/// the date; the only difference is the added nuovi=false parameter.
		/// </summary>
		public async Task<List<StoricoEventoEsportato>> GetEventiVecchiCentrale(Guid idCentrale, DateTime primoStorico)
		{
			return
				await
					ConnettoreWeb.Deserializza<List<StoricoEventoEsportato>>("GetStoricoEventiData",
						"api/StoricoApi", _host,
						"idCentrale=" + idCentrale + "&nuovi=false&data=" +
						Uri.EscapeUriString(primoStorico.ToString("G", System.Globalization.CultureInfo.InvariantCulture)), 240,
						statoConnessione: false);
		}
	}
}
