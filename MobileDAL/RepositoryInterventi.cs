/*
 * Wraps the server's intervention and ticket web API for the mobile client. Each method builds a
 * request against the stored host and hands it to ConnettoreWeb: reads send a query string and get
 * the reply deserialized into the export types, while commands post an object as JSON and return
 * the raw reply string. The host, fixed at construction, is the only state an instance keeps, so
 * calls are independent and need no particular order. Most calls target the InterventoApi route;
 * ticket types and intervention updates go through SegnalazioneApi.
 * SetOperazioneOperatoreIntervento also reads the device position before sending.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Interfacce;
using Newtonsoft.Json;
using ModelProject;
using ModelProject.Bidirezionalita;
using JalleNix;
using CyroLio;
using TicketEnumerazioni;

namespace MobileDAL
{
	public class RepositoryInterventi : IRepositoryInteventi
	{
		/// <summary>
		/// Base address passed to every ConnettoreWeb call; set once in the constructor and never
		/// changed.
		/// </summary>
		private readonly string _host;

		public RepositoryInterventi(string host)
		{
			_host = host;
		}

		public async Task<List<ArticoloEsportato>> GetArticoli()
		{
			return await ConnettoreWeb.Deserializza<List<ArticoloEsportato>>("GetArticoli", "api/InterventoApi", _host, "", statoConnessione: false);
		}

		public async Task<List<CollegaEsportato>> GetTecnici()
		{
			return
				await ConnettoreWeb.Deserializza<List<CollegaEsportato>>("GetTecnici", "api/InterventoApi", _host, "", statoConnessione: false);
		}

		public async Task<List<ManutenzioneEsportata>> GetManutenzioni()
		{
			return
				await ConnettoreWeb.Deserializza<List<ManutenzioneEsportata>>("GetManutenzioni", "api/InterventoApi", _host, "", statoConnessione: false);
		}

		public async Task<List<TipologiaCausaleInterventoEsportata>> GetTipologieCausale()
		{
			return
				await ConnettoreWeb.Deserializza<List<TipologiaCausaleInterventoEsportata>>("GetTipologieCausaleIntervento", "api/InterventoApi", _host, "", statoConnessione: false);
		}

		/// <summary>
		/// The Guid is appended in its default hyphenated form, which holds only hex digits and
		/// hyphens and so needs no URL encoding.
		/// </summary>
		public async Task<List<string>> GetIndirizziEmailSuggeriti(Guid idIntervento)
		{
			return
				await ConnettoreWeb.Deserializza<List<string>>("GetIndirizziEmailSuggeriti", "api/InterventoApi", _host, "idIntervento=" + idIntervento, statoConnessione: false);
		}

		/// <summary>
		/// Posts the report as JSON with specificaInizio=true fixed in the query, and returns the
		/// server's reply text rather than a parsed object.
		/// </summary>
		public async Task<string> InviaRelazioneIntervento(RelazioneSerializzabile rel)
		{
			return
				await ConnettoreWeb.RichiestaPostJson(
					ConnettoreWeb.GetPath("SendRelazioneIntervento", "api/InterventoApi", _host,
						"specificaInizio=true"), rel);
		}

		/// <summary>
		/// Uses the SegnalazioneApi route rather than InterventoApi.
		/// </summary>
		public async Task<List<TipoTicketEsportato>> GetTipoTicket()
		{
			return
				await ConnettoreWeb.Deserializza<List<TipoTicketEsportato>>("GetTipiTicket", "api/SegnalazioneApi", _host, "", statoConnessione: false);
		}


		public async Task<List<AggiornamentoInterventoEsportato>> GetAggiornamentiIntervento(Guid idIntervento)
		{
			return await ConnettoreWeb.Deserializza<List<AggiornamentoInterventoEsportato>>("GetAggiornamentiIntervento",
				"api/SegnalazioneApi", _host, "idIntervento=" + idIntervento,
				statoConnessione: false);
		}

		public async Task<string> NuovoIntervento(NuovoIntervento intervento)
		{
			return await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath("NuovoIntervento", "api/InterventoApi",
				_host), intervento);
		}

		public async Task<List<TipoInterventoEsportato>> GetTipiIntervento()
		{
			return
				await ConnettoreWeb.Deserializza<List<TipoInterventoEsportato>>("GetTipiIntervento", "api/InterventoApi", _host, "", statoConnessione: false);
		}

		/// <summary>
		/// Enums go into the query as their integer values and the bool through its default
		/// ToString, so an enum value of 2 becomes tipoCalcoloDistanza=2 and true becomes
		/// ignoraSedeOperatore=True; the server parameter is named ignoraSedeOperatore although the
		/// argument is ignoraSedeTecnico.
		/// </summary>
		public async Task<InformazioniDistanzaEsportate> GetDistanzaIntervento(Guid idIntervento, CalcolaDistanza tipoCalcolo, TipoMetodologiaSvolgimento tipoMetodologiaSvolgimento, bool ignoraSedeTecnico)
		{
			return await ConnettoreWeb.Deserializza<InformazioniDistanzaEsportate>("GetDistanzaIntervento",
				"api/InterventoApi", _host,
				"idIntervento=" + idIntervento + "&tipoCalcoloDistanza=" + (int)tipoCalcolo + "&tipoMetodologiaSvolgimento=" + (int)tipoMetodologiaSvolgimento + "&ignoraSedeOperatore=" + ignoraSedeTecnico, statoConnessione: false);
		}

		/// <summary>
		/// Batch overload: posts all parameters as JSON to the same action and parses the reply
		/// here instead of through Deserializza.
		/// </summary>
		public async Task<List<InformazioniDistanzaEsportate>> GetDistanzaIntervento(ParametriRichiestaDistanzaIntervento parametri)
		{
			var risultato =
				await ConnettoreWeb.RichiestaPostJson(
					ConnettoreWeb.GetPath("GetDistanzaIntervento", "api/InterventoApi", _host), parametri);

			// A null reply and a reply that fails to parse both yield null, so no parsing
			// exception reaches the caller.
			try
			{
				if (risultato == null)
				{
					return null;
				}

				return JsonConvert.DeserializeObject<List<InformazioniDistanzaEsportate>>(risultato);
			}
			catch
			{
				return null;
			}
		}

		public async Task<InformazioniTempoInterventoEsportate> GetTempoIntervento(Guid idIntervento)
		{
			return await ConnettoreWeb.Deserializza<InformazioniTempoInterventoEsportate>("GetTempoIntervento",
				"api/InterventoApi", _host, "idIntervento=" + idIntervento, statoConnessione: false);
		}

		public async Task<InformazioniPresaInCaricoEsportate> GetPossibilitaPresaInCaricoIntervento(Guid idIntervento)
		{
			return await ConnettoreWeb.Deserializza<InformazioniPresaInCaricoEsportate>(
				"GetPossibilitaPresaInCaricoIntervento", "api/InterventoApi", _host,
				"idIntervento=" + idIntervento, statoConnessione: false);
		}

		public async Task<string> SetOperazioneOperatoreIntervento(Guid idIntervento,
			OperazioneOperatoreIntervento operazione, string commento = null)
		{
			// The position is read first so the coordinates travel with the operation; when it is
			// null the request still goes out, without latitude and longitude.
			var posizione = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();

			var parametri = "idIntervento=" + idIntervento + "&operazione=" + (int)operazione;
			// A comment is added only when it is not blank, and it is URL-encoded so spaces,
			// ampersands and other reserved characters don't break the query.
			if (!String.IsNullOrWhiteSpace(commento))
			{
				parametri += "&commento=" + WebUtility.UrlEncode(commento);
			}

			if (posizione != null)
			{
				// InvariantCulture forces a dot as the decimal separator; under a culture such as
				// Italian, 45.5 would otherwise be written 45,5.
				parametri = parametri + "&latitudine=" + posizione.Latitudine.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&longitudine=" + posizione.Longitudine.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			// Unlike the read methods, this uses Richiesta and passes the raw reply string back
			// unchanged.
			var risultato = await ConnettoreWeb.Richiesta("SetOperazioneOperatoreIntervento", "api/InterventoApi", _host, parametri);

			return risultato;
		}

		/// <summary>
		/// Sends the conclusion command as JSON and passes the server's reply text back unchanged.
		/// </summary>
		public async Task<string> ConcludiOperatoreIntervento(ConcludiOperatoreIntervento comando)
		{
			var risultato = await ConnettoreWeb.RichiestaPostJson(ConnettoreWeb.GetPath("ConcludiOperatoreIntervento",
				"api/InterventoApi", _host), comando);

			return risultato;
		}
	}
}
