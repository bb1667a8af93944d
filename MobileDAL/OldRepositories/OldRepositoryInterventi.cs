/*
 * Serves intervention data through two kinds of methods. Five of them call
 * ConnettoreWeb.Deserializza with an action name, a controller path, the stored host and the query
 * string from StrAuth, and return whatever it parses. Every other method sends nothing and
 * completes at once with a fixed value: an empty list, null or "ERR".
 */
using Interfacce;
using ModelProject;
using ModelProject.Bidirezionalita;
using JalleNix;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using TicketEnumerazioni;

namespace MobileDAL.OldRepositories
{
	/// <summary>
	/// Shares only the three readonly fields set in the constructor; each call builds its query
	/// string afresh from them.
	/// </summary>
	public class OldRepositoryInterventi : IRepositoryInteventi
	{
		private readonly string _username;
		private readonly string _password;
		private readonly string _host;

		/// <summary>
		/// Costruttore del servizio
		/// </summary>
		/// <param name="username">Username dell'utente</param>
		/// <param name="password">Password non criptata dell'utente</param>
		/// <param name="host">Host utilizzato per la comunicazione</param>
		public OldRepositoryInterventi(string username, string password, string host)
		{
			_username = username;
			_password = password;
			_host = host;
		}

		/// <summary>
		/// Credentials go in clear text in the query string; _password comes already escaped from
		/// OnlineDataProvider and _username is URL-encoded here, so characters such as '&amp;' or
		/// '=' stay inside their parameter.
		/// </summary>
		private string StrAuth()
		{
			return "user=" + WebUtility.UrlEncode(_username) + "&psw=" + _password;
		}

		public async Task<List<ArticoloEsportato>> GetArticoli()
		{
			// Every network call here passes the same 45 and three false flags; only the action,
			// controller, result type and query string vary.
			return await ConnettoreWeb.Deserializza<List<ArticoloEsportato>>("GetArticoli", "api/InterventoApi", _host, StrAuth(), 45, false, false, false);
		}

		public async Task<List<CollegaEsportato>> GetTecnici()
		{
			return await ConnettoreWeb.Deserializza<List<CollegaEsportato>>("GetTecnici", "api/InterventoApi", _host, StrAuth(), 45, false, false, false);
		}

		public async Task<List<ManutenzioneEsportata>> GetManutenzioni()
		{
			return await ConnettoreWeb.Deserializza<List<ManutenzioneEsportata>>("GetManutenzioni", "api/InterventoApi", _host, StrAuth(), 45, false, false, false);
		}

		public async Task<List<TipologiaCausaleInterventoEsportata>> GetTipologieCausale()
		{
			// Returns a new empty list without any request, so callers see no entries rather than
			// null.
			return new List<TipologiaCausaleInterventoEsportata>();
		}

		public async Task<string> InviaRelazioneIntervento(ModelProject.RelazioneSerializzabile rel)
		{
			// The report is serialized and then URL-encoded, so that characters such as '&' or '='
			// inside it stay within the single value after "&relazione=", which follows the
			// credentials from StrAuth.
			string parametroStr = WebUtility.UrlEncode(ConnettoreWeb.GetStringaSerializzata<RelazioneSerializzabile>(rel));
			return await ConnettoreWeb.Deserializza<string>("SendRelazioneIntervento", "api/InterventoApi", _host, StrAuth() + "&relazione=" + parametroStr, 45, false, false, false);
		}

		public async Task<List<TipoTicketEsportato>> GetTipoTicket()
		{
			// Ticket types come from api/SegnalazioneApi, the only call here that does not use
			// api/InterventoApi.
			return await ConnettoreWeb.Deserializza<List<TipoTicketEsportato>>("GetTipiTicket", "api/SegnalazioneApi", _host, StrAuth(), 45, false, false, false);
		}

		public async Task<List<AggiornamentoInterventoEsportato>> GetAggiornamentiIntervento(Guid idIntervento)
		{
			// Returns an empty list for any idIntervento without contacting the host.
			return new List<AggiornamentoInterventoEsportato>();
		}

		public async Task<string> NuovoIntervento(ModelProject.Bidirezionalita.NuovoIntervento intervento)
		{
			// Returns "ERR" without sending anything, whatever intervento holds.
			return "ERR";
		}

		public async Task<List<TipoInterventoEsportato>> GetTipiIntervento()
		{
			return new List<TipoInterventoEsportato>();
		}

		public async Task<List<string>> GetIndirizziEmailSuggeriti(Guid idIntervento)
		{
			return new List<string>();
		}

		public async Task<InformazioniDistanzaEsportate> GetDistanzaIntervento(Guid idIntervento, CalcolaDistanza tipoCalcolo, TipoMetodologiaSvolgimento tipomod, bool ignoraSedeTecnico)
		{
			// Both GetDistanzaIntervento overloads return null without a request, so callers must
			// handle a null result.
			return null;
		}



		public async Task<List<InformazioniDistanzaEsportate>> GetDistanzaIntervento(ParametriRichiestaDistanzaIntervento parametri)
		{
			return null;
		}

		public async Task<InformazioniTempoInterventoEsportate> GetTempoIntervento(Guid id)
		{
			// Returns null for any id without a request, as does
			// GetPossibilitaPresaInCaricoIntervento.
			return null;
		}

		public async Task<InformazioniPresaInCaricoEsportate> GetPossibilitaPresaInCaricoIntervento(Guid idIntervento)
		{
			return null;
		}

		public async Task<string> SetOperazioneOperatoreIntervento(Guid idIntervento, OperazioneOperatoreIntervento operazione, string commento = null)
		{
			// Returns "ERR" without a request, like NuovoIntervento and
			// ConcludiOperatoreIntervento.
			return "ERR";
		}

		public async Task<string> ConcludiOperatoreIntervento(ConcludiOperatoreIntervento comando)
		{
			return "ERR";
		}




	}

}
