/*
 * Each public method fills a request model, serializes it, AES-encrypts that text with the stored
 * password and puts it in a new TrasmissioneGenerica envelope. The envelope also carries the
 * username, an operator flag, crypto level 1 and a command constant. It is then serialized, UTF-8
 * encoded, Base64 encoded and posted as the single form field "messaggio" to the InoltraComando
 * action under Centrali on the stored host. The command constant is what sets one request apart
 * from another, so a payload type and its constant must change together. Replies come back as
 * text: some methods return it raw, some turn null and "COMM_ERROR" into null, and some parse XML
 * through Deserializza.
 */
using Interfacce;
using LibreriaComunicazioneComandi.ModelliComandi;
using ModelProject;
using ModelProject.Bidirezionalita;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileDAL.OldRepositories
{
	/// <summary>
	/// Holds only the credentials and host given at construction. Every method builds its envelope,
	/// payload and form values as locals, so nothing in this class carries over from one call to
	/// the next.
	/// </summary>
	public class OldRepositoryComandi : IRepositoryComandi
	{
		/// <summary>
		/// Written into the envelope's Username field, outside the encrypted part, for every
		/// request. It is independent of any username a method takes as an argument.
		/// </summary>
		private readonly string _username;
		/// <summary>
		/// Passed as the key to EseguiCrittografiaAes for every payload. Unlike the envelope's
		/// Username, it is not itself placed in the message.
		/// </summary>
		private readonly string _password;
		/// <summary>
		/// Passed to ConnettoreWeb.GetPath together with "InoltraComando" and "Centrali" to build
		/// the target of every post.
		/// </summary>
		private readonly string _host;

		public OldRepositoryComandi(string username, string password, string host)
		{
			_username = username;
			_password = password;
			_host = host;
		}
		/// <summary>
		/// Asks for the command list of idCentrale. The caller's isOperatore goes straight into the
		/// envelope, whereas most methods here fix that flag to true or false.
		/// </summary>
		public async Task<List<ModelProject.Bidirezionalita.Comando>> GetComandiCentrale(bool isOperatore, Guid idCentrale)
		{
			string trCodificata = "";
			TrasmissioneGenerica tr = GeneraTrasmissioneGenerica(_username, isOperatore);
			string subtrasm = Serializzazione.ToSerializzato(new RichiestaListaComandi() { IdCentrale = idCentrale });
			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.LISTACOMANDI;
			// The envelope is turned into text only after SubTrasmissione, LivelloCrypto and
			// TipoComando are set; any change to tr after this line would not be sent.
			trCodificata = Serializzazione.ToSerializzato<LibreriaComunicazioneComandi.ModelliComandi.TrasmissioneGenerica>(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			// Base64 turns the envelope bytes into plain ASCII for the form value. For example, a
			// 100-byte envelope forms 34 groups of up to 3 bytes and becomes 34 × 4 = 136
			// characters.
			var base64 = Convert.ToBase64String(byteArray);
			

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);

			// A reply is parsed as a list only when, after trimming, it begins with '<'. A null
			// reply, "COMM_ERROR" or any other plain text returns null instead.
			if (result != null && result.Trim().StartsWith("<"))
				return this.Deserializza<List<ModelProject.Bidirezionalita.Comando>>(result);
			else
				return null;
		}

		/// <summary>
		/// Sends one command under COMMANDODIRECT. usernameComando travels as Codice2, and
		/// TiPassoParametriGiusti is always sent as false. The reply is returned untouched, so null
		/// or a "COMM_ERROR" text reaches the caller as is.
		/// </summary>
		public async Task<string> EseguiComandoCentrale(bool isOperatore, Guid idCentrale, string codice, string parametro, int tipoComando, string parametroScelto, string usernameComando, int? tipoRichiestaCodice, int? tipoElaborazione, string identificativoTelefono)
		{
			var tr = GeneraTrasmissioneGenerica(_username, isOperatore);
			string subtrasm =
				Serializzazione.ToSerializzato(new RichiestaComando()
				{
					Codice = codice,
					IdCentrale = idCentrale,
					IsOperatore = isOperatore,
					Parametro = parametro,
					Tipo = tipoComando,
					ParametroScelto = parametroScelto,
					Codice2 = usernameComando,
					TipoRichiestaCodice = tipoRichiestaCodice,
					TipoElaborazione = tipoElaborazione,
					TiPassoParametriGiusti = false,
					IdentificativoTelefono = identificativoTelefono,
				});

			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.COMANDODIRECT;
			var trCodificata = Serializzazione.ToSerializzato<LibreriaComunicazioneComandi.ModelliComandi.TrasmissioneGenerica>(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			return await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
		}

		/// <summary>
		/// Operator variant of EseguiComandoCentrale: both the envelope and the payload are fixed
		/// to operator true. A missing idCentrale is sent as Guid.Empty. As there, the raw reply,
		/// including null or "COMM_ERROR", is returned unchanged.
		/// </summary>
		public async Task<string> EseguiComandoOperatore(int tipoComando, string parametroScelto, Guid? idCentrale = null, string codice = null, string parametro = null, string identificativoTelefono = null)
		{
			string trCodificata = "";
			var tr = GeneraTrasmissioneGenerica(_username, true);
			string subtrasm =
				Serializzazione.ToSerializzato(new RichiestaComando()
				{
					Codice = codice,
					IdCentrale = idCentrale ?? Guid.Empty,
					IsOperatore = true,
					Parametro = parametro,
					Tipo = tipoComando,
					ParametroScelto = parametroScelto,
					IdentificativoTelefono = identificativoTelefono,
				});

			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.COMANDODIRECT;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			return await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
		}

		/// <summary>
		/// Sends a CHIUSURAALLARME request for the event idStoricoEvento. The riserva byte is
		/// copied as is into ConRiserva.
		/// </summary>
		public async Task<bool?> ChiudiAllarmeTecnico(Guid idCentrale, Guid idStoricoEvento, string commento, byte riserva)
		{
			string trCodificata = "";
			var tr = GeneraTrasmissioneGenerica(_username, true);
			string subtrasm = Serializzazione.ToSerializzato(new ChiusuraAllarme()
			{
				Commento = commento,
				IdCentrale = idCentrale,
				IdEvento = idStoricoEvento,
				ConRiserva = riserva,
			});
			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.CHIUSURAALLARME;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			// Gives a three-way result. Null means no reply or "COMM_ERROR". True means the reply
			// is exactly "OK". False covers any other text, such as "ERR" or " OK" with a leading
			// space, because the reply is not trimmed.
			if (result != null)
			{
				if (result == "COMM_ERROR")
					return null;

				return result == "OK";
			}
			else
				return null;
		}

		/// <summary>
		/// Builds a CreazioneCentrale payload tagged TipoRichiesta.CreazioneCentrale. The same
		/// payload type is reused by ModificaPerifericaComunicazione with another TipoRichiesta and
		/// command constant. Here idCentrale is already a string and is copied as given.
		/// </summary>
		public async Task<string> EseguiCreazioneCentrale(string nomeCentrale, string indirizzo, bool idPersonalizzato, bool mettiInTest, bool codiceInstallatoreSpecifico, string idCentrale, int minutiTest, string codiceInstallatore, bool impostaNote, string note, ModelloCentraleEsportato modello,
			Guid? cliente,
			TipoPerifericaComunicazioneEsportata tipoPeriferica, string username, string password, string codice, int porta, string imei, string seriale, bool interrogazioneMassiva, string ipStatico, bool ignoraEventi, string apn, string centroMessaggi, string telefonoCentrale, string nomeCliente)
		{
			string trCodificata = "";
			var tr = GeneraTrasmissioneGenerica(_username, true);
			// A tipoPeriferica Id of -1 is sent as no value, while any other Id is sent unchanged:
			// Id 3 is sent as 3, and -1 becomes null. tipoPeriferica itself must be non-null,
			// since its Id is read.
			var comando = new CreazioneCentrale()
			{
				TipoRichiesta = (int)TipoRichiesta.CreazioneCentrale,
				NomeCentrale = nomeCentrale,
				Indirizzo = indirizzo,
				IdPersonalizzato = idPersonalizzato,
				MettiInTest = mettiInTest,
				CodiceInstallatoreSpecifico = codiceInstallatoreSpecifico,
				IdCentrale = idCentrale,
				MinutiTest = minutiTest,
				ImpostaNote = impostaNote,
				Note = note,
				CodiceInstallatore = codiceInstallatore,
				TipoPerifericaComunicazione = tipoPeriferica.Id == -1 ? (int?)null : tipoPeriferica.Id,
				Username = username,
				Password = password,
				Codice = codice,
				Porta = porta,
				Imei = imei,
				Seriale = seriale,
				InterrogazioneMassiva = interrogazioneMassiva,
				IpStatico = ipStatico,
				IgnoraEventi = ignoraEventi,
				Apn = apn,
				CentroMessaggi = centroMessaggi,
				TelefonoCentrale = telefonoCentrale,
				NomeCliente = nomeCliente,
				IdCliente = cliente,
			};

			// IdModello stays unset when no model is given, so a null modello is accepted here.
			if (modello != null)
				comando.IdModello = modello.Id;

			string subtrasm = Serializzazione.ToSerializzato(comando);

			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.CREAZIONECENTRALE;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			// Null or "COMM_ERROR" become null. Any other reply text, including other error
			// strings, is returned for the caller to interpret.
			if (result == null || result == "COMM_ERROR")
				return null;
			else
				return result;
		}

		/// <summary>
		/// Reuses the CreazioneCentrale payload with TipoRichiesta.ModificaPeriferica and the
		/// MODIFICAPERIFERICACOMUNICAZIONE constant. Only the communication fields and the unit's
		/// id are filled.
		/// </summary>
		public async Task<string> ModificaPerifericaComunicazione(Guid idCentrale, TipoPerifericaComunicazioneEsportata tipoPeriferica, ModelloCentraleEsportato modello, string username, string password, string codice, int porta, string imei, string seriale, bool interrogazioneMassiva, string ipStatico, bool ignoraEventi, string apn, string centroMessaggi, string telefonoCentrale)
		{
			string trCodificata = "";
			var tr = GeneraTrasmissioneGenerica(_username, true);
			// modello and tipoPeriferica must both be non-null, as their Id is read directly; the
			// -1 rule for the peripheral type is the same as in EseguiCreazioneCentrale. The Guid
			// is converted with ToString because the payload's IdCentrale is a string.
			var comando = new CreazioneCentrale()
			{
				TipoRichiesta = (int)TipoRichiesta.ModificaPeriferica,
				IdModello = modello.Id,
				TipoPerifericaComunicazione = tipoPeriferica.Id == -1 ? (int?)null : tipoPeriferica.Id,
				Username = username,
				Password = password,
				Codice = codice,
				Porta = porta,
				Imei = imei,
				Seriale = seriale,
				InterrogazioneMassiva = interrogazioneMassiva,
				IpStatico = ipStatico,
				IdCentrale = idCentrale.ToString(),
				IgnoraEventi = ignoraEventi,
				Apn = apn,
				CentroMessaggi = centroMessaggi,
				TelefonoCentrale = telefonoCentrale,
			};


			string subtrasm = Serializzazione.ToSerializzato(comando);

			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.MODIFICAPERIFERICACOMUNICAZIONE;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			if (result == null || result == "COMM_ERROR")
				return null;
			else
				return result;
		}

		public async Task<EsitoTestComunicazioneCentrale> TestPerifericaComunicazione(Guid idCentrale)
		{
			string trCodificata = "";
			var tr = GeneraTrasmissioneGenerica(_username, true);
			string subtrasm = Serializzazione.ToSerializzato(new RichiestaTestComunicazioneCentrale { IdCentrale = idCentrale });
			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.TESTPERIFERICACOMUNICAZIONE;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			// The reply is parsed only when it is neither null nor "COMM_ERROR" and begins with
			// '<' after trimming; any other text returns null.
			if (result == null || result == "COMM_ERROR")
				return null;
			else if (result.Trim().StartsWith("<"))
				return Deserializza<EsitoTestComunicazioneCentrale>(result);
			else
				return null;
		}

		/// <summary>
		/// Parses a reply string into T with XmlSerializer. The callers' '&lt;' check screens out
		/// only plain-text replies, so XML that does not match T makes Deserialize throw
		/// InvalidOperationException, which then reaches the caller of the public method.
		/// </summary>
		private T Deserializza<T>(string subTrasmissione)
		{
			System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
			System.IO.StringReader rea = new System.IO.StringReader(subTrasmissione);
			return (T)ser.Deserialize(rea);
		}

		/// <summary>
		/// Creates a new envelope for each request holding only the sender identity. Each caller
		/// then sets the crypto level, the encrypted payload and the command type before
		/// serializing it.
		/// </summary>
		private LibreriaComunicazioneComandi.ModelliComandi.TrasmissioneGenerica GeneraTrasmissioneGenerica(string username, bool isOperatore)
		{
			return new LibreriaComunicazioneComandi.ModelliComandi.TrasmissioneGenerica() { Username = username, IsOperatore = isOperatore };
		}

		/// <summary>
		/// Sends a note for idCentrale under AGGIUNGINOTA. Null or "COMM_ERROR" become null, and
		/// any other reply is returned unchanged.
		/// </summary>
		public async Task<string> AggiungiNota(Guid idCentrale, string nota)
		{
			string trCodificata = "";
			var tr = GeneraTrasmissioneGenerica(_username, true);
			string subtrasm = Serializzazione.ToSerializzato(new AggiuntaNotaCentrale()
			{
				IdCentrale = idCentrale,
				Note = nota,
			});

			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.AGGIUNGINOTA;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			if (result != null && result != "COMM_ERROR")
				return result;
			else
				return null;
		}

		/// <summary>
		/// Reuses the CambioCodiceUtente payload with only IdCentrale set; the LISTACODICEUTENTE
		/// constant, not the payload type, marks this as a list request. The envelope's operator
		/// flag is false here, as in CambioCodiceComandi.
		/// </summary>
		public async Task<List<UtenteComandiEsportato>> GetCodiciComandiCentrale(Guid idCentrale)
		{
			string trCodificata = "";
			TrasmissioneGenerica tr = GeneraTrasmissioneGenerica(_username, false);
			string subtrasm = Serializzazione.ToSerializzato(new CambioCodiceUtente() { IdCentrale = idCentrale });
			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.LISTACODICEUTENTE;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);

			if (result != null && result.Trim().StartsWith("<"))
				return this.Deserializza<List<UtenteComandiEsportato>>(result);
			else
				return null;
		}

		/// <summary>
		/// Same payload type as GetCodiciComandiCentrale, now carrying the old code, the new code
		/// and idCodice of the entry to change, sent under CAMBIOCODICEUTENTE. Null or "COMM_ERROR"
		/// become null; anything else is returned as text.
		/// </summary>
		public async Task<string> CambioCodiceComandi(Guid idCentrale, string codiceVecchio, string codiceNuovo, Guid idCodice)
		{
			string trCodificata = "";
			TrasmissioneGenerica tr = GeneraTrasmissioneGenerica(_username, false);
			string subtrasm = Serializzazione.ToSerializzato(new CambioCodiceUtente() { IdCentrale = idCentrale, CodiceNuovo = codiceNuovo, CodiceVecchio = codiceVecchio, IdUtenteComandi = idCodice });
			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.CAMBIOCODICEUTENTE;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			if (result != null)
			{
				if (result == "COMM_ERROR")
					return null;

				return result;
			}
			else
				return null;
		}

		/// <summary>
		/// The username argument goes into the payload, while the envelope still carries the stored
		/// _username, so the two may differ.
		/// </summary>
		public async Task<IEnumerable<CollegaEsportato>> GetColleghi(string username, double? latitudine, double? longitudine)
		{
			string trCodificata = "";
			TrasmissioneGenerica tr = GeneraTrasmissioneGenerica(_username, true);
			string subtrasm = Serializzazione.ToSerializzato(new RichiestaDistanzaColleghi { Username = username });
			var crit = new CrittografiaMobileStandardProject.CrittografiaMobileStandard();
			tr.LivelloCrypto = 1;
			tr.SubTrasmissione = crit.EseguiCrittografiaAes(subtrasm, _password);
			tr.TipoComando = TrasmissioneGenerica.RICHIESTADISTANZACOLLEGHI;
			trCodificata = Serializzazione.ToSerializzato(tr);

			var byteArray = System.Text.Encoding.UTF8.GetBytes(trCodificata);
			var base64 = Convert.ToBase64String(byteArray);

			var values = new Dictionary<string, string>
			{
				{ "messaggio", base64 }
			};

			var result = await ConnettoreWeb.RichiestaPost(ConnettoreWeb.GetPath("InoltraComando", "Centrali", _host), values, 60, false);
			// Null or "COMM_ERROR" give null. An XML reply is parsed as a List of CollegaEsportato
			// and returned as IEnumerable, and any other text gives null.
			if (result == null || result == "COMM_ERROR")
				return null;
			else if (result.Trim().StartsWith("<"))
				return Deserializza<List<CollegaEsportato>>(result);
			else
				return null;
		}
	}
}
