using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ColorConverters;
using ModelProject;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JalleNix;
using CyroLio.ViewModelsBase.Centrali;
using TicketEnumerazioni;

namespace CyroLio.ViewModelsBase.Intereventi
{
	/// <summary>
	/// Base view-model for a single job. Subclasses supply the dialogs and the page navigation;
	/// this class decides which actions are allowed and sends state changes to the online
	/// repositories. Each action takes one of two paths: the job-wide state (SetAggiornamento) when
	/// the user is not a participant, or the user's own participant operation
	/// (SetOperazioneOperatoreIntervento) when they are.
	/// </summary>
	public abstract class InterventoViewModelBase : ViewModelBase
	{
		private InterventoEsportato _intervento;
		protected CentraleEsportata Centrale;
		public string NoteSospensione { get; set; }
		public bool ShowVaiCentrale { get; set; }
		public bool ShowVaiCliente { get; set; }

		public Guid Id
		{
			get { return _intervento.IdIntervento; }
		}

		public string Titolo
		{
			get { return _intervento.Titolo; }
		}

		public string Descrizione
		{
			get { return _intervento.Descrizione; }
		}

		public string NoteAperturaInterne
		{
			get { return _intervento.NoteAperturaInterne; }
		}

		public string Indirizzo
		{
			get { return _intervento.Indirizzo; }
		}

		public string Telefono
		{
			get { return _intervento.Telefono; }
		}

		public string Citta
		{
			get { return _intervento.Citta; }
		}

		public StatoIntervento StatoIntervento
		{
			get { return _intervento.StatoIntervento; }
			set
			{
				// The guard skips a redundant notification. StatoInterventoEsteso is raised as
				// well, because both are read from the same job data.
				if (_intervento.StatoIntervento == value)
					return;

				_intervento.StatoIntervento = value;
				RaisePropertyChanged("StatoIntervento");
				RaisePropertyChanged(() => StatoInterventoEsteso);
			}
		}

		public StatoIntervento StatoInterventoEsteso
		{
			get { return _intervento.StatoInterventoEsteso; }
		}

		public EnumPriorita EnumPriorita
		{
			get { return _intervento.EnumPriorita; }
		}

		public string Nome
		{
			get { return _intervento.Nome; }
		}

		public string IndirizzoCompleto
		{
			get { return _intervento.IndirizzoCompleto; }
		}

		public DateTime UltimoAggiornamento
		{
			get { return _intervento.UltimoAggiornamento; }
		}

		public DateTime? DataApertura
		{
			get { return _intervento.DataApertura; }
		}

		public DateTime? DataPianificato
		{
			get { return _intervento.DataPianificato; }
		}

		public DateTime? DataInizio
		{
			get { return _intervento.DataInizio; }
		}

		public DateTime? DataFine
		{
			get { return _intervento.DataFine; }
		}

		public DateTime? DataChiusura
		{
			get { return _intervento.DataChiusura; }
		}

		public string TipoIntervento
		{
			get { return _intervento.TipoIntervento; }
		}

		public string CodiceIntervento
		{
			get { return _intervento.CodiceIntervento; }
		}

		public string OperatoreAssegnato
		{
			get { return _intervento.OperatoreAssegnato; }
		}

		public int NumeroTecniciRichiesti
		{
			get { return _intervento.NumeroTecniciRichiesti; }
		}

		public int NumeroTecniciAttuali
		{
			get { return _intervento.NumeroTecniciAttuali; }
		}

		public string StatoPagamentoCliente
		{
			// Null when the job has no payment state.
			get { return _intervento.StatoPagamentoCliente?.Nome; }
		}

		public string ColoreStatoPagamentoCliente
		{
			get { return _intervento.StatoPagamentoCliente?.Colore; }
		}

		public double? Latitudine
		{
			get { return _intervento.Latitudine; }
		}

		public double? Longitudine
		{
			get { return _intervento.Longitudine; }
		}

		public TipoMetodologiaSvolgimento TipoMetodologiaSvolgimento
		{
			get { return _intervento.EnumTipoMetodologiaSvolgimento; }
		}

		private string _attrezzaturaCentraleString;

		public string AttrezzaturaCentraleString
		{
			get { return _attrezzaturaCentraleString; }
			set
			{
				if (_attrezzaturaCentraleString == value)
					return;
				_attrezzaturaCentraleString = value;
				RaisePropertyChanged("AttrezzaturaCentraleString");
			}
		}

	    private async Task OttieniValoriNavigazione()
        {
            // Without a central id, ShowVaiCentrale stays false and Centrale stays null.
            if (!_intervento.IdCentraleGuid.HasValue) return;
            var centrale = await ListCentraliViewModelBase.GetCentraleEsportata(_intervento.IdCentraleGuid);
	        if(centrale == null) return;
	        Centrale = centrale;
	        // ShowVaiCentrale is an auto-property, so the change is raised by hand for a view that
	        // is already bound.
	        ShowVaiCentrale = CostantiApp.Utente.IsOperatore;
	        RaisePropertyChanged(() => ShowVaiCentrale);
	        var attrezzatura = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetAttrezzaturaCentrale(centrale.IdCentrale);
		    // Aggregate throws on an empty sequence, hence the Any check. Example: ["A","B"]
		    // becomes "A" + newline + "B".
		    if(attrezzatura != null && attrezzatura.Any())
                AttrezzaturaCentraleString = attrezzatura.Aggregate((a1, a2) => a1 + Environment.NewLine + a2);
		}

		protected abstract Task<bool> ChiediConferma(string titolo, string messaggio);
		protected abstract Task<bool> ChiediScelta(string titolo, string messaggio, string conferma, string rifiuto);
		protected abstract Task ShowInternetAssente();
		protected abstract Task MostraMessaggio(string titolo, string messaggio);

		protected InterventoViewModelBase(InterventoEsportato intervento)
		{
			_intervento = intervento;
			VaiCentrale = new RelayCommand(ExeVaiCentrale);
			ApriNavigatore = new RelayCommand(ExeApriNavigatore);
			// Computed once here. ExeVaiCliente relies on it to guarantee that IdCliente has a
			// value.
			ShowVaiCliente = CostantiApp.Utente.IsOperatore && CostantiApp.Utente.PuoVisualizzareInfoClienti && _intervento.IdCliente.HasValue;
			// Not awaited, so the constructor returns before the central data arrives.
			// ShowVaiCentrale and AttrezzaturaCentraleString notify when they are filled in later,
			// and an exception thrown inside is never observed.
			OttieniValoriNavigazione();
		}

		public List<CausaleInterventoEsportata> Causali
		{
			get { return _intervento.Causali; }
		}

		public List<OperatoreInterventoEsportato> Tecnici
		{
			get { return _intervento.OperatoriIntervento; }
		}

		public OperatoreInterventoEsportato OperatoreIntervento
		{
			get
			{
				if (!_intervento.IsPartecipante)
					return null;
				// Null when the user is not a participant or is missing from the list.
				return _intervento.OperatoriIntervento?.FirstOrDefault(o => o.IdOperatore == CostantiApp.Utente.IdOperatore);
			}
		}

		public DateTime? DataPianificataOperatoreIntervento
		{
			get
			{
				// The technician's own planned time is used only if it falls inside the job's
				// planned window. Example: job planned at 9:00 with MinutiPianificati null, so the
				// window is 9:00 to 9:30. A technician time of 9:15 is returned; 10:00 falls back
				// to 9:00.
				if (OperatoreIntervento?.DataPianificata != null && DataPianificato != null && OperatoreIntervento.DataPianificata >= DataPianificato && OperatoreIntervento.DataPianificata <= DataPianificato?.AddMinutes(_intervento.MinutiPianificati ?? 30))
				{
					return OperatoreIntervento.DataPianificata;
				}
				return DataPianificato;
			}
		}

		public string LinkColor
		{
			get { return MaterialColors.Blue; }
		}

		#region Commands

		/// <summary>
		/// Ottiene il comadno per l'apertura del navigatore
		/// </summary>
		public ICommand ApriNavigatore { get; private set; }

		/// <summary>
		/// Avvia l'operazione di navigazione al rpost'indirizzo
		/// </summary>
		private async void ExeApriNavigatore()
		{
			var result = await NavigaAdIndirizzo();
			if(!result)
				await MostraMessaggio("Errore", "Impossibile aprire il navigatore");
		}

		/// <summary>
		/// Lancia l'app di navigazione
		/// </summary>
		protected abstract Task<bool> NavigaAdIndirizzo();

		/// <summary>
		/// Ritorna la command per prendere l'intervento in carico
		/// </summary>
		public ICommand PrendiIntervento
		{
			// A new RelayCommand is built on every read. Raising PropertyChanged for this property
			// in AggiornaGrafica makes the binding fetch a fresh command and re-check CanExecute;
			// this is how the buttons refresh.
			get { return new RelayCommand(ExePrendiIntervento, CanPrendiIntervento);}
		}

		/// <summary>
		/// Esegue la procedura per la presa in carico dell'intervento dopo le varie controindicazioni
		/// </summary>
		private async void ExePrendiIntervento()
		{
			await LogicaPresaInCarico();
		}

		private async Task LogicaPresaInCarico()
		{
			var possibilita = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetPossibilitaPresaInCaricoIntervento(_intervento.IdIntervento);

			var comeResponsabile = true;
			// With no answer from the server the job-wide path is used, as if the user were
			// responsible.
			if (possibilita == null)
				comeResponsabile = true;
			else if (possibilita.Partecipante && possibilita.Responsabile)
			{
				// ChiediScelta is true when the "Partecipante" button is pressed, so the negation
				// makes this true when "Responsabile" is chosen. Choosing "Responsabile" therefore
				// takes the SetAggiornamento path, and choosing "Partecipante" takes the
				// participant-operation path.
				var responsabile = !(await ChiediScelta(
					CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
					CostantiApp.ResourceManager.GetString("Messaggio_RichiestaResponsabilePartecipante"),
					CostantiApp.ResourceManager.GetString("Partecipante"),
					CostantiApp.ResourceManager.GetString("Responsabile")));

				comeResponsabile = responsabile;
			}
			else if (possibilita.Partecipante ^ possibilita.Responsabile)
			{
				// Exactly one flag is set here. Only Responsabile gives true and goes to
				// SetAggiornamento; only Partecipante gives false and goes to the participant
				// operation.
				comeResponsabile = possibilita.Responsabile;
			}
			else if (!possibilita.Partecipante && !possibilita.Responsabile)
			{
				await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Attualmente non è possibile prendere in carico l'intervento");
				return;
			}

			if (comeResponsabile)
				await SetAggiornamento(StatoIntervento.PartecipanteAssegnato);
			else
				await SetOperazioneOperatoreIntervento(OperazioneOperatoreIntervento.PartecipanteAssegnato);
		}

        /// <summary>
        /// Anilisi per la presa in carico dell'intervento
        /// </summary>
        /// <returns></returns>
        private bool CanPrendiIntervento()
		{
			if (_intervento.IsPartecipante || _intervento.StatoIntervento == StatoIntervento.Concluso || TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento))
				return false;
			// Reached when the job belongs to someone else, or is PartecipanteAssegnato or
			// InProgress. It is allowed only if another operator holds it and, when InProgress,
			// the team is not full. Example: 2 of 3 technicians allows it, 3 of 3 does not.
			if ((_intervento.IdOperatoreAssegnato != CostantiApp.Utente.IdOperatore)
			        || _intervento.StatoIntervento == StatoIntervento.PartecipanteAssegnato
			        || _intervento.StatoIntervento == StatoIntervento.InProgress)
				return _intervento.IdOperatoreAssegnato != CostantiApp.Utente.IdOperatore
				       && (_intervento.StatoIntervento != StatoIntervento.InProgress || _intervento.NumeroTecniciAttuali < _intervento.NumeroTecniciRichiesti);
			// The job is assigned to this user and is in none of the states above.
			return true;
		}

        /// <summary>
        /// ritorna la command per iniziare l'intervento
        /// </summary>
        public ICommand InizioIntervento
		{
			get { return new RelayCommand(ExeInizioIntervento, CanInizioIntervento); }
		}

		/// <summary>
		/// Esegue la procedura per iniziare l'intervento dopo le varie controindicazioni
		/// </summary>
		private async void ExeInizioIntervento()
		{
			var conferma = await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_InizioIntervento"), CostantiApp.ResourceManager.GetString("Messaggio_ConfermaInizioIntervento"));
			if (!conferma)
				return;
			if (!_intervento.IsPartecipante)
				await SetAggiornamento(StatoIntervento.InProgress);
			else
				await SetOperazioneOperatoreIntervento(OperazioneOperatoreIntervento.Inizio);
		}

        /// <summary>
        /// Analisi sull'esecuzione dell'intervento
        /// </summary>
        /// <returns></returns>
        private bool CanInizioIntervento()
		{
			if (_intervento.IsPartecipante)
			{
				// OperatoreIntervento can be null here. Null differs from both states, so the
				// check passes and only the closed test decides.
				if (OperatoreIntervento?.StatoTecnico != StatoIntervento.InProgress && OperatoreIntervento?.StatoTecnico != StatoIntervento.Concluso)
					return !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);
			}
			else
			{
				if (_intervento.StatoIntervento != StatoIntervento.InProgress && _intervento.StatoIntervento != StatoIntervento.Concluso)
					return !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);
			}
			return false;
		}

        /// <summary>
        /// Ottiene la command per concludere l'intervento
        /// </summary>
        public ICommand ConcludiIntervento
		{
			get { return new RelayCommand(ExeConcludiIntervento, CanConcludiIntervento); }
		}

		/// <summary>
		/// Esegue la procedura di conclusione un intervento dopo le varie controindicazioni
		/// </summary>
		private async void ExeConcludiIntervento()
		{
			if (_intervento.IsPartecipante)
			{
				// Participants finish through the subclass, with no confirmation asked here.
				ExeFineOperatoreIntervento();
				return;
			}

			var conferma = await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_FineIntervento"), CostantiApp.ResourceManager.GetString("Messaggio_ConfermaFineIntervento"));
			if (!conferma)
				return;
			// SetAggiornamento reports its outcome only through dialogs, so the report prompt
			// below appears after it returns, whatever the outcome.
			await SetAggiornamento(StatoIntervento.Concluso);
			var conf = await ChiediConferma(
					CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
					CostantiApp.ResourceManager.GetString("Messaggio_CompilaRelazione"));

			if (!conf)
				return;
			IniziaRelazioneIntervento();
		}

		/// <summary>
		/// Analizza la possibilita di conclusione dell'intervento
		/// </summary>
		/// <returns></returns>
		private bool CanConcludiIntervento()
		{
			if (_intervento.IsPartecipante)
			{
				if (OperatoreIntervento?.StatoTecnico != StatoIntervento.Concluso)
					return !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);
			}
			else
			{
				if (_intervento.StatoIntervento != StatoIntervento.Concluso)
					return !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);
			}
			return false;
		}

		/// <summary>
		/// Ottiene la command per l'apertura della pagina di scarico intervento
		/// </summary>
		public ICommand ScaricaIntervento
		{
			get { return new RelayCommand(ExeScaricaIntervento, CanScaricaIntervento); }
		}

		/// <summary>
		/// Analisi per lo scarico intervento
		/// </summary>
		/// <returns></returns>
		private bool CanScaricaIntervento()
		{
			if (TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento))
				return false;

			// A non-participant may unload only a job assigned to them that is in an assigned
			// state. A participant may unload unless they have already concluded.
			if ((_intervento.IsPartecipante == false
				   && (_intervento.StatoIntervento == StatoIntervento.TeamAssegnato
				   || _intervento.StatoIntervento == StatoIntervento.Assegnato
				   || _intervento.StatoIntervento == StatoIntervento.PartecipanteAssegnato)
				   && _intervento.IdOperatoreAssegnato == CostantiApp.Utente.IdOperatore)
				   || (_intervento.IsPartecipante
				   && OperatoreIntervento?.StatoTecnico != StatoIntervento.Concluso))
				return true;
			
			return false;
		}

		/// <summary>
		/// Apre la pagina di scarico intervento
		/// </summary>
		private async void ExeScaricaIntervento()
		{
			ApriPaginaScaricaIntervento();
		}

		/// <summary>
		/// Ottiene la command per concludere lo scarico intervento
		/// </summary>
		public ICommand ConcludiScaricaIntervento
		{
			get { return new RelayCommand(ExeConcludiScaricaIntervento); }
		}

		/// <summary>
		/// Esegue le operazioni per concludere lo scarico intervento
		/// </summary>
		private async void ExeConcludiScaricaIntervento()
		{
			if (!_intervento.IsPartecipante)
				await SetAggiornamento(StatoIntervento.Aperto, NoteSospensione);
			else
				await SetOperazioneOperatoreIntervento(OperazioneOperatoreIntervento.Scarico, NoteSospensione);
		}

		/// <summary>
		/// Ottiene la command per la fine dell'oprerazione di un partecipante all'intervento
		/// </summary>
		public ICommand FineIntervento
		{
			get { return new RelayCommand(ExeFineIntervento, CanFineIntervento); }
		}

		/// <summary>
		/// Esegue le operazioni per la conclisione dell'oprerazione di un partecipante dell'intervento
		/// </summary>
		private void ExeFineIntervento()
		{
			EseguiLogicaFineIntervento();
		}

		/// <summary>
		/// Lancia la conclisione dell'operazione di un partecipante dell'intervento
		/// </summary>
		/// <returns></returns>
		private async Task EseguiLogicaFineIntervento()
		{
			// If the job can no longer be concluded, the step goes straight to the report.
			// Otherwise it concludes first, without the success message, so that only the report
			// follows.
			if (CanConcludiIntervento())
			{
				var conferma = await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_FineIntervento"), CostantiApp.ResourceManager.GetString("Messaggio_ConfermaFineIntervento"));
				if (!conferma)
					return;

				await SetAggiornamento(StatoIntervento.Concluso,
					"Inizio compilazione relazione", false);
			}
			IniziaRelazioneIntervento();
		}

		/// <summary>
		/// Analisi per l'autorizzazione alla chiamata della command Concludi
		/// </summary>
		/// <returns></returns>
		private bool CanFineIntervento()
		{
			// Only non-participants on a job that is not closed.
			return !_intervento.IsPartecipante && !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);
		}

		/// <summary>
		/// Ottiene la command per la sospensione di un intervento
		/// </summary>
		public ICommand SospendiIntervento
		{
			get { return new RelayCommand(ExeSospendiIntervento, CanSospendiIntervento); }
		}

		/// <summary>
		/// Analisi per la sospensione di un intervento
		/// </summary>
		/// <returns></returns>
		private bool CanSospendiIntervento()
		{
			if (_intervento.IsPartecipante == false
				   && _intervento.StatoIntervento != StatoIntervento.Sospeso && _intervento.StatoIntervento != StatoIntervento.Concluso)
				return !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);

			// A participant can suspend only while their own state is InProgress.
			if (_intervento.IsPartecipante
				   && OperatoreIntervento?.StatoTecnico == StatoIntervento.InProgress)
				return !TicketEnumerazioni.StatoInterventoHelper.IsChiuso(_intervento.StatoIntervento);

			return false;
		}

		private void ExeSospendiIntervento()
		{
			ApriPaginaSospensione();
		}

		/// <summary>
		/// Ottiene la command per la conclusione della sospensione di un intergvento
		/// </summary>
		public ICommand ConcludiSospendi
		{
			get { return new RelayCommand(ExeConcludiSospendi); }
		}

		/// <summary>
		/// Operazione per la conclusione della sospensione di un intervento
		/// </summary>
		private async void ExeConcludiSospendi()
		{
			if (!_intervento.IsPartecipante)
				await SetAggiornamento(StatoIntervento.Sospeso, NoteSospensione);
			else
				await SetOperazioneOperatoreIntervento(OperazioneOperatoreIntervento.Sospenso, NoteSospensione);
		}

		/// <summary>
		/// Apre la pagina con gli aggioranmenti degli inteerventi
		/// </summary>
		protected abstract void ApriPaginaAggiornamenti();

		/// <summary>
		/// Ritorna la command per l'apertura della pagina con gli aggiornamenti dell'intervento
		/// </summary>
		public ICommand ApriAggiornamenti
		{
			get { return new RelayCommand(ApriPaginaAggiornamenti); }
		}

		/// <summary>
		/// Ottiene la command per l'apertura della pagina con la lista dei tecnici per l'intervento
		/// </summary>
		public ICommand ApriTecniciIntervento
		{
			// Enabled when there is an assigned operator or at least one technician in the list.
			get { return new RelayCommand(ExeApriTecniciIntervento, () => OperatoreAssegnato != null || Tecnici?.Any() == true); }
		}

		/// <summary>
		/// Esegue l'apertura della pagina di lista operatori intervento
		/// </summary>
		protected abstract void ExeApriTecniciIntervento();

		public ICommand VaiCentrale { get; set; }

		protected abstract void ExeVaiCentrale();

		public ICommand VaiCliente
		{
			get { return new RelayCommand(ExeVaiCliente); }
		}

		protected abstract Task ExeVaiCliente(ClienteEsportato cliente);

		private async void ExeVaiCliente()
		{
			// This guard also ensures IdCliente.Value below does not throw.
			if (!ShowVaiCliente)
				return;
			var cliente = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryClienti.GetCliente(_intervento.IdCliente.Value);
			if (cliente == null)
				return;
			await ExeVaiCliente(cliente);
		}

		#endregion

		/// <summary>
		/// Egliegue la command per l'operazione di chiusura dell'intervento
		/// </summary>
		protected abstract void ExeFineOperatoreIntervento();

		/// <summary>
		/// Elgiegue la command per la fine della relazione dell'intervento
		/// </summary>
		public abstract void IniziaRelazioneIntervento();

		/// <summary>
		/// Esegue la cimmand per tornare indietro
		/// </summary>
		public abstract void GoBack();

		/// <summary>
		/// Esegue la command per l'apertura della finestra dello scarico intervento
		/// </summary>
		public abstract void ApriPaginaScaricaIntervento();

		/// <summary>
		/// Esegue la command per la sospensione dell'intervento
		/// </summary>
		public abstract void ApriPaginaSospensione();

        /// <summary>
        /// Esegue l'operazione corretta dell'aggiornamento dello stato del tecnico in base alla scelta del tecnico stesso
        /// </summary>
        /// <param name="stato">Stato da aggiornare</param>
        /// <param name="commento">Testo di commento relaitivo allo stato (ad esempio note di sospensione/scarico)</param>
        /// <param name="mostraMessaggioEsitoPositivo">Vero se si vuole mostrare il messaggio di intervento ccorretamente aggiornato</param>
        /// <returns></returns>
        public async Task SetAggiornamento(StatoIntervento stato, string commento = "", bool mostraMessaggioEsitoPositivo = true)
		{
			// A job held by another operator needs explicit confirmation. An unassigned job (null)
			// proceeds without asking.
			if (_intervento.IdOperatoreAssegnato != CostantiApp.Utente.IdOperatore && _intervento.IdOperatoreAssegnato != null)
			{
				var conferma = await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
					CostantiApp.ResourceManager.GetString("Messaggio_InterventoNonTuo"));
				if (!conferma)
					return;
			}

			// A null result means no connection, "OK" means success, and any other string is shown
			// as a generic error.
			var result = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.SetAggiornamentoIntervento(_intervento.IdIntervento, stato, commento);

			if (result == null)
				await ShowInternetAssente();
			else if (result == "OK")
			{
				if (mostraMessaggioEsitoPositivo)
					await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"),
					CostantiApp.ResourceManager.GetString("Messaggio_InterventoAggiornato"));

				// The state is set locally first so bindings update before the reload completes.
				StatoIntervento = stato;
				StatoIntervento = _intervento.StatoIntervento = stato;
				// Only the Aperto state stamps DataInizio, using the device clock.
				if (stato == StatoIntervento.Aperto)
					_intervento.DataInizio = DateTime.Now;

				AggiornaGrafica();
				// Replaces _intervento with the server copy, so the local edits above last only
				// until this returns.
				await AggiornaInformazioniIntervento();
			}
			else
				await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
		}

		/// <summary>
		/// Segnala l'operazione compiuta da un tecnico partecipante sull'intereveuento
		/// </summary>
		/// <param name="operazione">Operazione da segnalare</param>
		/// <param name="commento">Eventuale commento all'operazione (ad esempio una risoluzione in caso di chiusra)</param>
		/// <returns></returns>
		public async Task SetOperazioneOperatoreIntervento(OperazioneOperatoreIntervento operazione, string commento = null)
		{
			// Same result convention as SetAggiornamento: null means no connection and "OK" means
			// success. Nothing is changed locally; the state comes only from the reload.
			var result = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.SetOperazioneOperatoreIntervento(_intervento.IdIntervento, operazione, commento);

			if (result == null)
				await ShowInternetAssente();
			else if (result == "OK")
			{
				await AggiornaInformazioniIntervento();
			}
			else
				await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
		}

		/// <summary>
		/// Aggiorna le informazioni dell'intervento esportato
		/// </summary>
		/// <returns></returns>
		public async Task AggiornaInformazioniIntervento()
		{
			try
			{
				var intervento = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetIntervento(_intervento.IdIntervento);
				// If the server returns nothing, the previous data stays in place.
				if (intervento == null)
					return; 
				_intervento = intervento;
				AggiornaGrafica();
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc);
			}
		}

		public void Chiudi()
		{
			// Local only, with no server call. Only these three commands are refreshed.
			_intervento.StatoIntervento = StatoIntervento.Completed;
			RaisePropertyChanged(() => PrendiIntervento);
			RaisePropertyChanged(() => InizioIntervento);
			RaisePropertyChanged(() => FineIntervento);
		}

		/// <summary>
		/// Aggiorna la grafica dei bottoni
		/// </summary>
		private void AggiornaGrafica()
		{
			RaisePropertyChanged(() => PrendiIntervento);
			RaisePropertyChanged(() => InizioIntervento);
			RaisePropertyChanged(() => FineIntervento);
			RaisePropertyChanged(() => ConcludiIntervento);
			RaisePropertyChanged(() => SospendiIntervento);
			RaisePropertyChanged(() => ScaricaIntervento);
			RaisePropertyChanged(() => ApriTecniciIntervento);
			RaisePropertyChanged(() => Titolo);
			RaisePropertyChanged(() => Descrizione);
			RaisePropertyChanged(() => NoteAperturaInterne);
			RaisePropertyChanged(() => IndirizzoCompleto);
			RaisePropertyChanged(() => Telefono);
			RaisePropertyChanged(() => Indirizzo);
			RaisePropertyChanged(() => Citta);
			RaisePropertyChanged(() => Telefono);
			RaisePropertyChanged(() => StatoIntervento);
			RaisePropertyChanged(() => StatoInterventoEsteso);
			RaisePropertyChanged(() => EnumPriorita);
			RaisePropertyChanged(() => Nome);
			RaisePropertyChanged(() => TipoIntervento);
			RaisePropertyChanged(() => OperatoreAssegnato);
			RaisePropertyChanged(() => NumeroTecniciRichiesti);
			RaisePropertyChanged(() => NumeroTecniciAttuali);
			RaisePropertyChanged(() => StatoPagamentoCliente);
			RaisePropertyChanged(() => ColoreStatoPagamentoCliente);
			RaisePropertyChanged(() => Latitudine);
			RaisePropertyChanged(() => Longitudine);
			RaisePropertyChanged(() => TipoMetodologiaSvolgimento);
			RaisePropertyChanged(() => AttrezzaturaCentraleString);
			RaisePropertyChanged(() => Causali);
			RaisePropertyChanged(() => Tecnici);
			RaisePropertyChanged(() => OperatoreIntervento);
			RaisePropertyChanged(() => DataPianificataOperatoreIntervento);
			RaisePropertyChanged(() => UltimoAggiornamento);
			RaisePropertyChanged(() => DataApertura);
			RaisePropertyChanged(() => DataPianificato);
			RaisePropertyChanged(() => DataInizio);
			RaisePropertyChanged(() => DataFine);
			RaisePropertyChanged(() => DataChiusura);
		}

		public override string ToString()
		{
			return _intervento.ToString();
		}

	}
}
