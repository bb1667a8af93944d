/*
 * Drives a form that creates a new centrale on the online service. At construction it loads
 * central models, communication-peripheral types and customers, in that order, from
 * CostantiApp.UnitOfWork.ContestoOnline; if any load returns null it shows a no-connection message
 * and goes back. Choosing a communication-peripheral type copies that type's defaults and
 * visibility flags into the connection fields. The InviaComando command checks the form, sends
 * every field in one EseguiCreazioneCentrale call, and acts on the string it returns. Loading
 * blocks the command while data is loading or being sent, and Finito blocks a second creation
 * after a success.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Tecnico
{
    /// <summary>
    /// Abstract so that each platform subclass supplies the dialogs and navigation through the four
    /// abstract members near the end of the class; all loading, validation and sending logic lives
    /// here.
    /// </summary>
    public abstract class AggiungiCentraleViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Sets the form defaults and the empty customer collections, then starts loading. Carica
        /// is not awaited, so the constructor returns at the first await inside it, and the
        /// collections are filled later through property change notifications.
        /// </summary>
        protected AggiungiCentraleViewModelBase()
        {
            // No CanExecute predicate is given, so the command is always enabled; the guards on
            // Finito, Loading and the field checks are inside ExeInviaComandoCore instead.
            InviaComando = new RelayCommand(ExeInviaComando, false);

            Loading = false;

            // A new centrale starts with test mode on and a 30-minute test; validation later
            // requires MinutiTest > 0 only while MettiInTest is true.
            MinutiTest = 30;
            MettiInTest = true;

            // The customer collections start empty rather than null, so bindings have something to
            // show before CaricaClienti replaces them. _modelli and _tipiPerifericaComunicazione
            // stay null until their loads finish.
            this._clienti = new ObservableCollection<ClienteEsportato>();
            this._clientiFiltrati = new ObservableCollection<ClienteEsportato>();

            // The Task is discarded here, so callers cannot tell when loading ends; they see it
            // only through the Loading property.
            Carica();

            
        }

        /// <summary>
        /// Runs the three loads in sequence and stops at the first that fails: if CaricaModelli
        /// fails, types and customers are never requested. Loading is true for the whole run, which
        /// makes InviaComando a silent no-op until all data has arrived.
        /// </summary>
        async Task Carica()
        {
            Loading = true;

            // Each loader returns false only when its repository call returns null. This is read
            // as a connection failure, so NoInternet shows the message and then calls GoBack.
            if(!await CaricaModelli())
            {
                NoInternet();
            }
            else if(!await CaricaTipiPerifericaComunicazione())
            {
                NoInternet();
            }else if(!await CaricaClienti())
            {
                NoInternet();
            }

            Loading = false;
        }

        /// <summary>
        /// Backing fields for the model list and the chosen model; both stay null until
        /// CaricaModelli succeeds, and stay null if the service returns an empty list.
        /// </summary>
        ObservableCollection<ModelloCentraleEsportato> _modelli;
        ModelloCentraleEsportato _modelloSelezionato;
        /// <summary>
        /// Chooses how the customer is identified on send. When true, a typed NomeCliente is
        /// required and a null customer id is sent. When false, ClienteSelezionato must be a real
        /// customer with a non-empty Id.
        /// </summary>
        public bool NuovoCliente
        {
            get
            {
                return _nuovoCliente;
            }
            set
            {
                if (_nuovoCliente == value)
                    return;

                _nuovoCliente = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Auto-property without change notification, so the view only pushes values into it; it is
        /// sent as the new customer's name and also passed when an existing customer is used.
        /// </summary>
        public string NomeCliente
        {
            get;
            set;
        }
        string _idCentrale;
        public string IdCentrale
        {
            get
            {
                return _idCentrale;
            }
            set
            {
                if (_idCentrale == value)
                    return;

                _idCentrale = value;
                RaisePropertyChanged("IdCentrale");
            }
        }

        string _nomeCentrale;
        public string NomeCentrale
        {
            get
            {
                return _nomeCentrale;
            }
            set
            {
                if (_nomeCentrale == value)
                    return;

                _nomeCentrale = value;
                RaisePropertyChanged("NomeCentrale");
            }
        }
        string _indirizzo;
        public string Indirizzo
        {
            get
            {
                return _indirizzo;
            }
            set
            {
                if (_indirizzo == value)
                    return;

                _indirizzo = value;
                RaisePropertyChanged("Indirizzo");
            }
        }

        string _codiceInstallatore;
        public string CodiceInstallatore
        {
            get
            {
                return _codiceInstallatore;
            }
            set
            {
                if (_codiceInstallatore == value)
                    return;

                _codiceInstallatore = value;
                RaisePropertyChanged("CodiceInstallatore");
            }
        }

        string _note;
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (_note == value)
                    return;

                _note = value;
                RaisePropertyChanged("Note");
            }
        }

        int _minutiTest;
        /// <summary>
        /// Test duration sent with the creation request; it is validated only when MettiInTest is
        /// true.
        /// </summary>
        public int MinutiTest
        {
            get
            {
                return _minutiTest;
            }
            set
            {
                if (_minutiTest == value)
                    return;

                _minutiTest = value;
                RaisePropertyChanged("MinutiTest");
            }
        }

        bool _mettiInTest;
        public bool MettiInTest
        {
            get
            {
                return _mettiInTest;
            }
            set
            {
                if (_mettiInTest == value)
                    return;

                _mettiInTest = value;
                RaisePropertyChanged("MettiInTest");
            }
        }

        bool _idPersonalizzato;
        /// <summary>
        /// When true, IdCentrale must be non-empty before sending; when false, IdCentrale is still
        /// passed along but not checked.
        /// </summary>
        public bool IdPersonalizzato
        {
            get
            {
                return _idPersonalizzato;
            }
            set
            {
                if (_idPersonalizzato == value)
                    return;

                _idPersonalizzato = value;
                RaisePropertyChanged("IdPersonalizzato");
            }
        }

        bool _loading;
        /// <summary>
        /// Set during the initial loads and around the creation call; while true, the command
        /// returns without any message.
        /// </summary>
        public bool Loading
        {
            get
            {
                return _loading;
            }
            set
            {
                if (_loading == value)
                    return;

                _loading = value;
                RaisePropertyChanged("Loading");
            }
        }

        bool _codiceInstallatoreSpecifico;
        /// <summary>
        /// When true, CodiceInstallatore must be non-empty, otherwise "Codice non conforme" is
        /// shown.
        /// </summary>
        public bool CodiceInstallatoreSpecifico
        {
            get
            {
                return _codiceInstallatoreSpecifico;
            }
            set
            {
                if (_codiceInstallatoreSpecifico == value)
                    return;

                _codiceInstallatoreSpecifico = value;
                RaisePropertyChanged("CodiceInstallatoreSpecifico");
            }
        }


        bool _impostaNote;
        /// <summary>
        /// Flag and Note are both sent as they are; Note is never checked, even when this is true.
        /// </summary>
        public bool ImpostaNote
        {
            get
            {
                return _impostaNote;
            }
            set
            {
                if (_impostaNote == value)
                    return;

                _impostaNote = value;
                RaisePropertyChanged("ImpostaNote");
            }
        }


        /// <summary>
        /// Clienti holds the full loaded list; ClientiFiltrati is a separate collection over the
        /// same items, so filtering it leaves Clienti unchanged.
        /// </summary>
        ObservableCollection<ClienteEsportato> _clienti;
        ObservableCollection<ClienteEsportato> _clientiFiltrati;
        ClienteEsportato _clienteSelezionato;
        /// <summary>
        /// Filled by CaricaTipiPerifericaComunicazione with a "(nessuna)" entry first; selecting an
        /// item runs the setter that resets the connection fields.
        /// </summary>
        ObservableCollection<TipoPerifericaComunicazioneEsportata> _tipiPerifericaComunicazione;
        TipoPerifericaComunicazioneEsportata _tipoPerifericaComunicazioneSelezionata;

        /// <summary>
        /// Reference equality is used, so assigning the same object raises nothing; a change also
        /// refreshes the derived TestoClienteSelezionato.
        /// </summary>
        public ClienteEsportato ClienteSelezionato
        {
            get
            {
                return _clienteSelezionato;
            }
            set
            {
                if (_clienteSelezionato == value)
                    return;

                _clienteSelezionato = value;
                RaisePropertyChanged();
                // Needed because TestoClienteSelezionato has no backing field and reads
                // _clienteSelezionato directly.
                RaisePropertyChanged(() => TestoClienteSelezionato);
            }
        }
        /// <summary>
        /// Derived display text: "Loading..." when no customer is selected or its NumeroNome is
        /// null, otherwise NumeroNome. The setter ignores writes so a two-way binding can push into
        /// it without effect.
        /// </summary>
        public string TestoClienteSelezionato
        {
            get
            {
                if(_clienteSelezionato == null)
                {
                    return "Loading...";
                }
                return _clienteSelezionato.NumeroNome ?? "Loading...";
            }
            set
            {

            }
        }
        string testoRicercaCliente = "Loading...";
        /// <summary>
        /// Unlike the other properties it has no equality check, so it raises PropertyChanged on
        /// every assignment; CaricaClienti replaces the initial "Loading..." with the Clienti_Cerca
        /// resource text.
        /// </summary>
        public string TestoRicercaCliente
        {
            get
            {
                return testoRicercaCliente;
            }
            set
            {
                testoRicercaCliente = value;
                RaisePropertyChanged("TestoRicercaCliente");
            }
        }
        public ObservableCollection<ClienteEsportato> Clienti
        {
            get
            {
                return _clienti;
            }
            set
            {
                if (_clienti == value)
                    return;

                _clienti = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Replaced as a whole collection, so views must rebind through the notification raised
        /// here instead of expecting item-level changes.
        /// </summary>
        public ObservableCollection<ClienteEsportato> ClientiFiltrati
        {
            get
            {
                return _clientiFiltrati;
            }
            set
            {
                if (_clientiFiltrati == value)
                    return;

                _clientiFiltrati = value;
                RaisePropertyChanged();
            }
        }



        /// <summary>
        /// Set to the first model by CaricaModelli and sent as is; no validation checks it, so a
        /// null model can be sent when the model list was empty.
        /// </summary>
        public ModelloCentraleEsportato ModelloSelezionato
        {
            get
            {
                return _modelloSelezionato;
            }
            set
            {
                if (_modelloSelezionato == value)
                    return;

                _modelloSelezionato = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<ModelloCentraleEsportato> Modelli
        {
            get
            {
                return _modelli;
            }
            set
            {
                if (_modelli == value)
                    return;

                _modelli = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Besides storing the selection, this setter rewrites the whole group of connection fields
        /// from the chosen type's defaults. Each target setter raises a change only if the value
        /// actually differs.
        /// </summary>
        public TipoPerifericaComunicazioneEsportata TipoPerifericaComunicazioneSelezionata
        {
            get
            {
                return _tipoPerifericaComunicazioneSelezionata;
            }
            set
            {
                if (_tipoPerifericaComunicazioneSelezionata == value)
                    return;

                _tipoPerifericaComunicazioneSelezionata = value;
                RaisePropertyChanged();

                // On null only port, username, password and code are hidden; the other visibility
                // flags and every field value keep what they last held.
                if(value == null)
                {
                    this.VisualizzaPorta = this.VisualizzaUsername = this.VisualizzaPassword = this.VisualizzaCodice = false;
                }
                else
                {
                    // Credentials and port come from the type's defaults, so switching type
                    // discards anything typed for the previous type.
                    this.Username = value.UsernameDefault;
                    this.Password = value.PasswordDefault;
                    this.Porta = value.PortaDefault;
                    // These fields always start blank for any type: Codice empty, IgnoraEventi
                    // false, and IpStatico null.
                    this.Codice = String.Empty;

                    this.VisualizzaUsername = value.VisualizzaUsername;
                    this.VisualizzaPassword = value.VisualizzaPassword;
                    this.VisualizzaCodice = value.VisualizzaCodice;
                    this.VisualizzaPorta = value.VisualizzaPorta;
                    this.VisualizzaImei = value.VisualizzaImei;
                    this.VisualizzaSeriale = value.VisualizzaSeriale;
                    this.VisualizzaInterrogazioneMassiva = value.VisualizzaInterrogazioneMassiva;
                    this.Imei = value.ImeiDefault;
                    this.Seriale = value.SerialeDefault;
                    this.InterrogazioneMassiva = value.InterrogazioneMassivaDefault;
                    this.VisualizzaIpStatico = value.VisualizzaIpStatico;
                    this.IpStatico = null;
                    this.VisualizzaIgnoraEventi = value.VisualizzaIgnoraEventi;
                    this.IgnoraEventi = false;
                    this.VisualizzaApn = value.VisualizzaApn;
                    this.Apn = value.ApnDefault;
                    this.VisualizzaCentroMessaggi = value.VisualizzaCentroMessaggi;
                    this.CentroMessaggi = value.CentroMessaggiDefault;
                    this.VisualizzaTelefonoCentrale = value.VisualizzaTelefonoCentrale;
                    // TelefonoCentrale is cleared to null even though VisualizzaTelefonoCentrale
                    // comes from the type.
                    this.TelefonoCentrale = null;

                }

                
            }
        }
        public ObservableCollection<TipoPerifericaComunicazioneEsportata> TipiPerifericaComunicazione
        {
            get
            {
                return _tipiPerifericaComunicazione;
            }
            set
            {
                if (_tipiPerifericaComunicazione == value)
                    return;

                _tipiPerifericaComunicazione = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Each Visualizza flag below only drives what the view shows; the matching value is sent
        /// on creation whether or not it was shown.
        /// </summary>
        bool _visualizzaUsername;
        public bool VisualizzaUsername
        {
            get
            {
                return _visualizzaUsername;
            }
            set
            {
                if (_visualizzaUsername == value)
                    return;

                _visualizzaUsername = value;
                RaisePropertyChanged();
            }
        }
        string _username;
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                if (_username == value)
                    return;

                _username = value;
                RaisePropertyChanged();
            }
        }
        bool _visualizzaPassword;
        public bool VisualizzaPassword
        {
            get
            {
                return _visualizzaPassword;
            }
            set
            {
                if (_visualizzaPassword == value)
                    return;

                _visualizzaPassword = value;
                RaisePropertyChanged();
            }
        }
        string _password;
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (_password == value)
                    return;

                _password = value;
                RaisePropertyChanged();
            }
        }
        bool _visualizzaCodice;
        public bool VisualizzaCodice
        {
            get
            {
                return _visualizzaCodice;
            }
            set
            {
                if (_visualizzaCodice == value)
                    return;

                _visualizzaCodice = value;
                RaisePropertyChanged();
            }
        }

        string _codice;
        public string Codice
        {
            get
            {
                return _codice;
            }
            set
            {
                if (_codice == value)
                    return;

                _codice = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaPorta;
        public bool VisualizzaPorta
        {
            get
            {
                return _visualizzaPorta;
            }
            set
            {
                if (_visualizzaPorta == value)
                    return;

                _visualizzaPorta = value;
                RaisePropertyChanged();
            }
        }

        int _porta;
        /// <summary>
        /// Plain int with no range check here; it is filled from PortaDefault and sent as is.
        /// </summary>
        public int Porta
        {
            get
            {
                return _porta;
            }
            set
            {
                if (_porta == value)
                    return;

                _porta = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaImei;
        public bool VisualizzaImei
        {
            get
            {
                return _visualizzaImei;
            }
            set
            {
                if (_visualizzaImei == value)
                    return;

                _visualizzaImei = value;
                RaisePropertyChanged();
            }
        }

        string _imei;
        public string Imei
        {
            get
            {
                return _imei;
            }
            set
            {
                if (_imei == value)
                    return;

                _imei = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaSeriale;
        public bool VisualizzaSeriale
        {
            get
            {
                return _visualizzaSeriale;
            }
            set
            {
                if (_visualizzaSeriale == value)
                    return;

                _visualizzaSeriale = value;
                RaisePropertyChanged();
            }
        }

        string _seriale;
        public string Seriale
        {
            get
            {
                return _seriale;
            }
            set
            {
                if (_seriale == value)
                    return;

                _seriale = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaInterrogazioneMassiva;
        public bool VisualizzaInterrogazioneMassiva
        {
            get
            {
                return _visualizzaInterrogazioneMassiva;
            }
            set
            {
                if (_visualizzaInterrogazioneMassiva == value)
                    return;

                _visualizzaInterrogazioneMassiva = value;
                RaisePropertyChanged();
            }
        }

        bool _interrogazioneMassiva;
        public bool InterrogazioneMassiva
        {
            get
            {
                return _interrogazioneMassiva;
            }
            set
            {
                if (_interrogazioneMassiva == value)
                    return;

                _interrogazioneMassiva = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaIpStatico;
        public bool VisualizzaIpStatico
        {
            get
            {
                return _visualizzaIpStatico;
            }
            set
            {
                if (_visualizzaIpStatico == value)
                    return;

                _visualizzaIpStatico = value;
                RaisePropertyChanged();
            }
        }

        string _ipStatico;
        public string IpStatico
        {
            get
            {
                return _ipStatico;
            }
            set
            {
                if (_ipStatico == value)
                    return;

                _ipStatico = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaIgnoraEventi;
        public bool VisualizzaIgnoraEventi
        {
            get
            {
                return _visualizzaIgnoraEventi;
            }
            set
            {
                if (_visualizzaIgnoraEventi == value)
                    return;

                _visualizzaIgnoraEventi = value;
                RaisePropertyChanged();
            }
        }

        bool _ignoraEventi;
        public bool IgnoraEventi
        {
            get
            {
                return _ignoraEventi;
            }
            set
            {
                if (_ignoraEventi == value)
                    return;

                _ignoraEventi = value;
                RaisePropertyChanged();
            }
        }

        bool _visualizzaApn;
        bool _visualizzaCentroMessaggi;
        bool _visualizzaTelefonoCentrale;
        public bool VisualizzaApn
        {
            get
            {
                return _visualizzaApn;
            }
            set
            {
                if (_visualizzaApn == value)
                    return;

                _visualizzaApn = value;
                RaisePropertyChanged();
            }
        }

        string _apn;
        public string Apn
        {
            get
            {
                return _apn;
            }
            set
            {
                if (_apn == value)
                    return;

                _apn = value;
                RaisePropertyChanged();
            }
        }
        public bool VisualizzaCentroMessaggi
        {
            get
            {
                return _visualizzaCentroMessaggi;
            }
            set
            {
                if (_visualizzaCentroMessaggi == value)
                    return;

                _visualizzaCentroMessaggi = value;
                RaisePropertyChanged();
            }
        }

        string _centroMessaggi;
        public string CentroMessaggi
        {
            get
            {
                return _centroMessaggi;
            }
            set
            {
                if (_centroMessaggi == value)
                    return;

                _centroMessaggi = value;
                RaisePropertyChanged();
            }
        }

        public bool VisualizzaTelefonoCentrale
        {
            get
            {
                return _visualizzaTelefonoCentrale;
            }
            set
            {
                if (_visualizzaTelefonoCentrale == value)
                    return;

                _visualizzaTelefonoCentrale = value;
                RaisePropertyChanged();
            }
        }

        string _telefonoCentrale;
        public string TelefonoCentrale
        {
            get
            {
                return _telefonoCentrale;
            }
            set
            {
                if (_telefonoCentrale == value)
                    return;

                _telefonoCentrale = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Auto-property without notification; it is set true after an "OK" or "OK-" reply and
        /// makes later sends show "Questa centrale è gia stata creata!".
        /// </summary>
        public bool Finito
        {
            get;
            set;
        }

        /// <summary>
        /// Created in the constructor with a private setter, so the binding target never changes.
        /// </summary>
        public ICommand InviaComando { get; private set; }



        /// <summary>
        /// Backing field for NuovoCliente; it defaults to false, so an existing customer must be
        /// picked unless the view switches it.
        /// </summary>
        bool _nuovoCliente;
        


        //COMANDO
        void ExeInviaComando()
        {
            // The returned Task is not awaited, so the command returns while dialogs and the
            // network call are still running.
            ExeInviaComandoCore();
        }

        /// <summary>
        /// Checks Finito and Loading first, then runs every field check and shows one awaited
        /// message per failing check, in a fixed order. It sends only when all pass, then maps the
        /// reply to success, error or no-connection handling.
        /// </summary>
        async Task ExeInviaComandoCore()
        {

            // Checked before Loading, so a finished form always shows the message, even during a
            // send.
            if(Finito)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Questa centrale è gia stata creata!");
                return;
            }

            if (Loading)
                return;

            // With NuovoCliente false this passes for any non-null selection, including the search
            // placeholder, so the later okSelezioneCliente check is needed.
            bool okNomeCliente = (NuovoCliente && !String.IsNullOrEmpty(NomeCliente)) || 
                                     (!NuovoCliente && ClienteSelezionato != null);

            bool okNomeCentrale = !string.IsNullOrEmpty(NomeCentrale);
            // Example: after loading, ClienteSelezionato is the placeholder with Id Guid.Empty.
            // okNomeCliente is true because it is not null, but this becomes false, so only "Devi
            // selezionare il cliente dalla lista!" is shown.
            bool okSelezioneCliente = true;
            if (!NuovoCliente)
            {
                okSelezioneCliente = (ClienteSelezionato != null && ClienteSelezionato.Id != Guid.Empty);

            }

            // Each optional section is checked only when its flag is on; with the flag off the
            // check passes whatever the field holds.
            bool okId = true;
            if (IdPersonalizzato)
            {
                okId = !string.IsNullOrEmpty(IdCentrale);

            }
            bool okTest = true;
            if (MettiInTest)
            {
                okTest = MinutiTest > 0;
            }
            bool okCodice = true;
            if(CodiceInstallatoreSpecifico)
            {
                okCodice = !string.IsNullOrEmpty(CodiceInstallatore);
            }

            // Messages are not exclusive: with an empty code and an empty name, both "Codice non
            // conforme" and "Nome centrale non inserito correttamente" appear, one after the
            // other.
            if (!okCodice)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Codice non conforme");
            }
            if (!okId)
            {
               await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Id non conforme");
            }
            if (!okTest)
            {
               await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Test non impostato correttamente");
            }
            if (!okNomeCentrale)
            {
               await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Nome centrale non inserito correttamente");
            }
            if (!okNomeCliente)
            {
               await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Cliente non inserito correttamente");
            }
            if(!okSelezioneCliente)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), "Devi selezionare il cliente dalla lista!");
            }
            // Sends only when every check passed; otherwise the method ends after the messages and
            // nothing is sent.
            if (okNomeCliente && okNomeCentrale && okId && okTest && okCodice && okSelezioneCliente)
            {
                Loading = true;
                // A null id tells the call to use NomeCliente for a new customer. When
                // NuovoCliente is false, ClienteSelezionato is known to be non-null here because
                // okNomeCliente passed.
                Guid? id = null;
                if (!NuovoCliente)
                {
                    id = ClienteSelezionato.Id;
                }

               
                // The argument order must match EseguiCreazioneCentrale exactly; many adjacent
                // arguments share a type (string, bool), so a swap would compile and send wrong
                // data. Every connection field is sent, whatever its visibility flag.
                string esitoComandiCreazione = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.EseguiCreazioneCentrale(NomeCentrale,
                                                                          Indirizzo,
                                                                          IdPersonalizzato,
                                                                          MettiInTest,
                                                                          CodiceInstallatoreSpecifico,
                                                                          IdCentrale,
                                                                          MinutiTest,
                                                                          CodiceInstallatore,
                                                                          ImpostaNote,
                                                                          Note,
                                                                          ModelloSelezionato,                                                                          
                                                                          id,
                                                                          





                                                                            TipoPerifericaComunicazioneSelezionata,
                                                                            Username,
                                                                            Password,
                                                                            Codice,
                                                                            Porta,
                                                                            Imei,
                                                                            Seriale, 
                                                                            
                                                                            InterrogazioneMassiva,
                                                                            IpStatico,
                                                                            IgnoraEventi,
                                                                            Apn,
                                                                            CentroMessaggi,
                                                                            TelefonoCentrale,
                                                                            NomeCliente);
                // Cleared before the reply is handled, so the dialogs below are shown with Loading
                // already false.
                Loading = false;


                // The reply is a string protocol: null, exactly "OK", a value starting with "OK-",
                // or any other text read as an error message.
                switch (esitoComandiCreazione)
                {
                    // A null reply is treated as no connection; Finito stays false, so the user
                    // can retry.
                    case null:
                        {

                            await ShowInternetAssente();
                            break;
                        }

                    // Plain "OK" uses the localized success text and then leaves the page through
                    // NavigaIndietro.
                    case "OK":
                        {
                            Finito = true;
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"),  CostantiApp.ResourceManager.GetString("Messaggio_CentraleCreata"));
                            await NavigaIndietro();
                            break;
                        }
                    default:
                        {
                            // Example: the reply "OK-Centrale 12 creata" sets Finito and shows
                            // "Centrale 12 creata" (Substring(3) drops "OK-"). It stays on the
                            // page, unlike plain "OK".
                            if (esitoComandiCreazione.StartsWith("OK-"))
                            {
                                Finito = true;
                                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), esitoComandiCreazione.Substring(3));
                            }
                            else
                            {
                                // Any other text is shown unchanged under the error title; Finito
                                // stays false, so the form can be corrected and sent again.
                                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), esitoComandiCreazione);
                                
                            }
                            break;
                        }
                }
                Loading = false;
            }
        }

        /// <summary>
        /// Called by NoInternet after a failed initial load.
        /// </summary>
        protected abstract void GoBack();

        /// <summary>
        /// Awaited only after a plain "OK" reply.
        /// </summary>
        protected abstract Task NavigaIndietro();
        /// <summary>
        /// Used both for a failed initial load and for a null reply to the creation call.
        /// </summary>
        protected abstract Task ShowInternetAssente();

        /// <summary>
        /// Awaited for each message, so successive messages appear one after another, not together.
        /// </summary>
        protected abstract Task MostraMessaggio(string titolo, string messaggio);


        /// <summary>
        /// Returns false only when the repository returns null; an empty list still succeeds
        /// because the placeholder is added.
        /// </summary>
        async Task<bool> CaricaTipiPerifericaComunicazione()
        {
            List<TipoPerifericaComunicazioneEsportata> lista = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetTipoPerifericaComunicazione();
            if(lista == null)
            {
                return false;
            }
            // Placeholder type with Id -1 so "no peripheral" can be chosen; it is a fresh object,
            // so its defaults and visibility flags are whatever the type initializes.
            TipoPerifericaComunicazioneEsportata nessuna = new TipoPerifericaComunicazioneEsportata()
            {
                Id = -1,
                Nome = "(nessuna)"
            };
            // Inserted at index 0 into the list returned by the repository, so it becomes the
            // first option and the default selection.
            lista.Insert(0,nessuna);
            TipiPerifericaComunicazione = new ObservableCollection<TipoPerifericaComunicazioneEsportata>(lista);

            // Always true after the insert, so the placeholder is selected and the selection
            // setter applies its defaults to the connection fields.
            if(TipiPerifericaComunicazione.Any())
            {
                TipoPerifericaComunicazioneSelezionata =TipiPerifericaComunicazione.First();
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the repository returns null; an empty list succeeds with no
        /// selected model.
        /// </summary>
        async Task<bool> CaricaModelli()
        {
            List<ModelloCentraleEsportato> listaModelli = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetModelliCentrali();
            if(listaModelli == null)
            {
                return false;
            }
            Modelli = new ObservableCollection<ModelloCentraleEsportato>(listaModelli);

            // Defaults the selection to the first model so a send works without the user opening
            // the list.
            if(Modelli.Any())
            {
                ModelloSelezionato = Modelli.First();
            }

            return true;
        }

        /// <summary>
        /// Loads customers, appends a search placeholder and selects it, so the user must pick a
        /// real customer before an existing-customer send can pass.
        /// </summary>
        async Task<bool> CaricaClienti()
        {
            // Only a null result is a failure; an empty list still yields the placeholder entry.
            List<ClienteEsportato> listaClienti = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryClienti.GetClienti(true);
            if (listaClienti == null)
                return false;


            // Placeholder with Guid.Empty as Id, added at the end; okSelezioneCliente rejects it,
            // and the Guid.Empty lookup below finds it.
            listaClienti.Add(new ClienteEsportato() { Id = Guid.Empty, Nome = CostantiApp.ResourceManager.GetString("Clienti_Cerca"), Numero = 0 });
            TestoRicercaCliente = CostantiApp.ResourceManager.GetString("Clienti_Cerca");
            this.Clienti = new ObservableCollection<ClienteEsportato>(listaClienti);
            // ToList copies the list, and each ObservableCollection copies its input too, so the
            // two collections can change apart while sharing the same customer objects.
            ClientiFiltrati = new ObservableCollection<ClienteEsportato>(listaClienti.ToList());

            if (Clienti.Any())
            {
                // Picks the first customer with Guid.Empty, which is the placeholder unless a
                // loaded customer also has an empty Id; the Any guard always passes because of the
                // appended entry.
                ClienteSelezionato = Clienti.First(c => c.Id == Guid.Empty);
            }

            return true;
        }

        /// <summary>
        /// Awaits the message before GoBack, so the page leaves only after the user has seen it.
        /// </summary>
        async Task NoInternet()
        {
            await ShowInternetAssente();
            GoBack();
        }
    }
}
