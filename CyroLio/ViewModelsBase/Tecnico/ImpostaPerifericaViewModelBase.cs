/*
 * Edits the communication peripheral of one centrale, whose id is fixed at construction. The
 * constructor starts Carica without awaiting it. Carica loads the centrale models and then the
 * peripheral types; if either call returns null, it shows the no-connection message and calls
 * GoBack. After a successful load, the model and type ids passed in are selected when present.
 * Choosing a type resets every form field to that type's defaults and visibility flags.
 * InviaComando sends the current values and reacts to the text of the reply.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;

namespace CyroLio.ViewModelsBase.Tecnico
{
    public abstract class ImpostaPerifericaViewModelBase : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Identifies the centrale whose peripheral is changed. It is sent with every InviaComando.
        /// </summary>
        private readonly Guid _idCentrale;

        protected ImpostaPerifericaViewModelBase(Guid idCentrale, int? idModello, int? idTipoPerifericaComunicazione)
        {
            _idCentrale = idCentrale;
            InviaComando = new RelayCommand(ExeInviaComando, false);
            Loading = false;
            // Not awaited, because a constructor cannot be async. Carica sets Loading to true
            // before its first await, so the object is returned already marked as loading.
            Carica(idModello, idTipoPerifericaComunicazione);
        }

        private async Task Carica(int? idModello, int? idTipoPerifericaComunicazione)
        {
            // The types are requested only if the models loaded. A null from either call stops the
            // load.
            bool caricateCorrettamente = false;
            Loading = true;
            if (!(await CaricaModelli()))
            {
                NoInternet();
            }
            else if (!(await CaricaTipiPerifericaComunicazione()))
            {
                NoInternet();
            }
            else
            {
                caricateCorrettamente = true;
            }
            if (caricateCorrettamente)
            {
                // Each loader has already selected its first entry. This replaces it with the
                // requested id when a matching entry exists; otherwise the first entry stays.
                ModelloCentraleEsportato modelloSelezionato = Modelli.FirstOrDefault(m => m.Id == idModello);
                if (modelloSelezionato != null)
                {
                    ModelloSelezionato = modelloSelezionato;
                }
                // For types, a match re-runs the selection setter, so the form gets the requested
                // type's defaults instead of the placeholder's.
                TipoPerifericaComunicazioneEsportata tipo = TipiPerifericaComunicazione.FirstOrDefault(t => t.Id == idTipoPerifericaComunicazione);
                if (tipo != null)
                {
                    TipoPerifericaComunicazioneSelezionata = tipo;
                }
            }
            // Also reached on failure. NoInternet is not awaited, so Loading clears while the
            // no-connection message may still be on screen.
            Loading = false;
        }

        /// <summary>
        /// async void so that Carica can start it. GoBack runs only after the ShowInternetAssente
        /// task completes.
        /// </summary>
        private async void NoInternet()
        {
            await ShowInternetAssente();
            GoBack();
        }

        protected abstract void GoBack();
        /// <summary>
        /// Carica la lista dei tipi di periferica comunicazione
        /// </summary>
        private async Task<bool> CaricaTipiPerifericaComunicazione()
        {
            // A null list signals a failed request. An empty list still counts as loaded.
            List<TipoPerifericaComunicazioneEsportata> tipi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetTipoPerifericaComunicazione();
            if (tipi == null)
            {
                return false;
            }
            // A placeholder with Id -1 is inserted first. After a successful load the list is
            // therefore never empty and the placeholder is selected by default; passing -1 as
            // idTipoPerifericaComunicazione selects it explicitly.
            TipoPerifericaComunicazioneEsportata nessun = new TipoPerifericaComunicazioneEsportata { Id = -1, Nome = "(nessuna)" };
            tipi.Insert(0, nessun);
            TipiPerifericaComunicazione = new ObservableCollection<TipoPerifericaComunicazioneEsportata>(tipi);
            if (TipiPerifericaComunicazione.Any())
            {
                // Runs the selection setter, which copies the placeholder's defaults and flags
                // into the form.
                TipoPerifericaComunicazioneSelezionata = TipiPerifericaComunicazione.First();
            }
            return true;
        }

        private async Task<bool> CaricaModelli()
        {
            // Same contract as the types: null means failure. With an empty list nothing is
            // selected, and ModelloSelezionato stays as it was.
            List<ModelloCentraleEsportato> modelli = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetModelliCentrali();
            if (modelli == null)
            {
                return false;
            }
            // Replacing the whole collection, rather than filling the existing one, makes the
            // setter notify observers of the new list.
            Modelli = new ObservableCollection<ModelloCentraleEsportato>(modelli);
            if (Modelli.Any())
            {
                ModelloSelezionato = Modelli.First();
            }
            return true;
        }
        #endregion Constructors

        /// <summary>
        /// NavigaIndietro runs after a change succeeds, ShowInternetAssente when a call returns
        /// null, and MostraMessaggio for replies and errors.
        /// </summary>
        protected abstract Task NavigaIndietro();
        protected abstract Task ShowInternetAssente();
        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        private bool _loading;

        /// <summary>
        /// True while a repository call runs. Like every setter in this class, it raises
        /// PropertyChanged only when the value actually changes.
        /// </summary>
        public bool Loading
        {
            get { return _loading; }
            set
            {
                if (_loading == value)
                {
                    return;
                }

                _loading = value;
                RaisePropertyChanged("Loading");
            }
        }
        private ModelloCentraleEsportato _modelloSelezionato;

        /// <summary>
        /// The chosen model affects no other field. InviaComando sends it as it is.
        /// </summary>
        public ModelloCentraleEsportato ModelloSelezionato
        {
            get { return _modelloSelezionato; }
            set
            {
                if (_modelloSelezionato == value)
                {
                    return;
                }

                _modelloSelezionato = value;
                RaisePropertyChanged("ModelloSelezionato");
            }
        }
        private ObservableCollection<ModelloCentraleEsportato> _modelli;

        public ObservableCollection<ModelloCentraleEsportato> Modelli
        {
            get { return _modelli; }
            set
            {
                if (_modelli == value)
                {
                    return;
                }

                _modelli = value;
                RaisePropertyChanged("Modelli");
            }
        }
        private TipoPerifericaComunicazioneEsportata _tipoPerifericaComunicazioneSelezionata;

        /// <summary>
        /// The selected type drives the whole form. Every field below is overwritten, so values the
        /// user typed are lost when the type changes.
        /// </summary>
        public TipoPerifericaComunicazioneEsportata TipoPerifericaComunicazioneSelezionata
        {
            get { return _tipoPerifericaComunicazioneSelezionata; }
            set
            {
                if (_tipoPerifericaComunicazioneSelezionata == value)
                {
                    return;
                }

                _tipoPerifericaComunicazioneSelezionata = value;
                // Observers are notified of the new type before the dependent fields change.
                RaisePropertyChanged("TipoPerifericaComunicazioneSelezionata");
                // Null hides only the port, username, password and code inputs. All other flags
                // and all values keep what they had.
                if (value == null)
                {
                    VisualizzaPorta = VisualizzaUsername = VisualizzaPassword = VisualizzaCodice = false;
                    return;
                }
                // Each field that has a per-type default takes it from the new type.
                Username = value.UsernameDefault;
                Password = value.PasswordDefault;
                Porta = value.PortaDefault;
                // Codice, IpStatico, IgnoraEventi and TelefonoCentrale have no per-type default,
                // so they are cleared on every type change.
                Codice = string.Empty;
                VisualizzaUsername = value.VisualizzaUsername;
                VisualizzaPassword = value.VisualizzaPassword;
                VisualizzaCodice = value.VisualizzaCodice;
                VisualizzaPorta = value.VisualizzaPorta;
                VisualizzaImei = value.VisualizzaImei;
                VisualizzaSeriale = value.VisualizzaSeriale;
                VisualizzaInterrogazioneMassiva = value.VisualizzaInterrogazioneMassiva;
                Imei = value.ImeiDefault;
                Seriale = value.SerialeDefault;
                InterrogazioneMassiva = value.InterrogazioneMassivaDefault;
                VisualizzaIpStatico = value.VisualizzaIpStatico;
                IpStatico = null;
                VisualizzaIgnoraEventi = value.VisualizzaIgnoraEventi;
                IgnoraEventi = false;
                VisualizzaApn = value.VisualizzaApn;
                Apn = value.ApnDefault;
                VisualizzaCentroMessaggi = value.VisualizzaCentroMessaggi;
                CentroMessaggi = value.CentroMessaggiDefault;
                VisualizzaTelefonoCentrale = value.VisualizzaTelefonoCentrale;
                TelefonoCentrale = null;
            }
        }
        private ObservableCollection<TipoPerifericaComunicazioneEsportata> _tipiPerifericaComunicazione;

        /// <summary>
        /// Once loaded, the list always starts with the "(nessuna)" placeholder.
        /// </summary>
        public ObservableCollection<TipoPerifericaComunicazioneEsportata> TipiPerifericaComunicazione
        {
            get { return _tipiPerifericaComunicazione; }
            set
            {
                if (_tipiPerifericaComunicazione == value)
                {
                    return;
                }

                _tipiPerifericaComunicazione = value;
                RaisePropertyChanged("TipiPerifericaComunicazione");
            }
        }
        #region Properties

        #region Virtuali

        /// <summary>
        /// Each Visualizza* flag below is copied from the selected type and tells observers whether
        /// the matching input applies. InviaComando sends the values whatever these flags say.
        /// </summary>
        private bool _visualizzaUsername;

        public bool VisualizzaUsername
        {
            get { return _visualizzaUsername; }
            set 
            {
                if (_visualizzaUsername == value)
                {
                    return;
                }

                _visualizzaUsername = value;
                RaisePropertyChanged("VisualizzaUsername");
            }
        }
        private string _username;

        public string Username
        {
            get { return _username; }
            set 
            { 
                if (_username == value)
                {
                    return;
                }

                _username = value;
                RaisePropertyChanged("Username");
            }
        }
        private bool _visualizzaPassword;

        public bool VisualizzaPassword
        {
            get { return _visualizzaPassword; }
            set 
            {
                if (_visualizzaPassword == value)
                {
                    return;
                }

                _visualizzaPassword = value;
                RaisePropertyChanged("VisualizzaPassword");
            }
        }
        private string _password;

        public string Password
        {
            get { return _password; }
            set 
            {
                if (_password == value)
                {
                    return;
                }

                _password = value;
                RaisePropertyChanged("Password");
            }
        }
        private bool _visualizzaCodice;

        public bool VisualizzaCodice
        {
            get { return _visualizzaCodice; }
            set 
            {
                if (_visualizzaCodice == value)
                {
                    return;
                }

                _visualizzaCodice = value;
                RaisePropertyChanged("VisualizzaCodice");
            }
        }
        private string _codice;

        public string Codice
        {
            get { return _codice; }
            set 
            {
                if (_codice == value)
                {
                    return;
                }

                _codice = value;
                RaisePropertyChanged("Codice");
            }
        }
        private bool _visualizzaPorta;

        public bool VisualizzaPorta
        {
            get { return _visualizzaPorta; }
            set 
            {
                if (_visualizzaPorta == value)
                {
                    return;
                }

                _visualizzaPorta = value;
                RaisePropertyChanged("VisualizzaPorta");
            }
        }
        /// <summary>
        /// Stays 0 until a type is selected, then takes PortaDefault.
        /// </summary>
        private int _porta;

        public int Porta
        {
            get { return _porta; }
            set 
            {
                if (_porta == value)
                {
                    return;
                }

                _porta = value;
                RaisePropertyChanged("Porta");
            }
        }
        private bool _visualizzaImei;

        public bool VisualizzaImei
        {
            get { return _visualizzaImei; }
            set 
            {
                if (_visualizzaImei == value)
                {
                    return;
                }

                _visualizzaImei = value;
                RaisePropertyChanged("VisualizzaImei");
            }
        }
        /// <summary>
        /// Takes ImeiDefault on each type change.
        /// </summary>
        private string _imei;

        public string Imei
        {
            get { return _imei; }
            set 
            {
                if (_imei == value)
                {
                    return;
                }

                _imei = value;
                RaisePropertyChanged("Imei");
            }
        }
        private bool _visualizzaSeriale;

        public bool VisualizzaSeriale
        {
            get { return _visualizzaSeriale; }
            set 
            {
                if (_visualizzaSeriale == value)
                {
                    return;
                }

                _visualizzaSeriale = value;
                RaisePropertyChanged("VisualizzaSeriale");
            }
        }
        /// <summary>
        /// Takes SerialeDefault on each type change.
        /// </summary>
        private string _seriale;

        public string Seriale
        {
            get { return _seriale; }
            set 
            {
                if (_seriale == value)
                {
                    return;
                }

                _seriale = value;
                RaisePropertyChanged("Seriale");
            }
        }
        private bool _visualizzaInterrogazioneMassiva;

        public bool VisualizzaInterrogazioneMassiva
        {
            get { return _visualizzaInterrogazioneMassiva; }
            set 
            {
                if (_visualizzaInterrogazioneMassiva == value)
                {
                    return;
                }

                _visualizzaInterrogazioneMassiva = value;
                RaisePropertyChanged("VisualizzaInterrogazioneMassiva");
            }
        }
        /// <summary>
        /// Takes InterrogazioneMassivaDefault on each type change.
        /// </summary>
        private bool _interrogazioneMassiva;

        public bool InterrogazioneMassiva
        {
            get { return _interrogazioneMassiva; }
            set 
            {
                if (_interrogazioneMassiva == value)
                {
                    return;
                }

                _interrogazioneMassiva = value;
                RaisePropertyChanged("InterrogazioneMassiva");
            }
        }
        private bool _visualizzaIpStatico;

        public bool VisualizzaIpStatico
        {
            get { return _visualizzaIpStatico; }
            set {
                if (_visualizzaIpStatico == value)
                {
                    return;
                }

                _visualizzaIpStatico = value;
                RaisePropertyChanged("VisualizzaIpStatico");
            }
        }
        /// <summary>
        /// Null after every type change; only user input sets it.
        /// </summary>
        private string _ipStatico;

        public string IpStatico
        {
            get { return _ipStatico; }
            set 
            {
                if (_ipStatico == value)
                {
                    return;
                }

                _ipStatico = value;
                RaisePropertyChanged("IpStatico");
            }
        }

        private bool _visualizzaIgnoraEventi;
        public bool VisualizzaIgnoraEventi
        {
            get
            {
                return _visualizzaIgnoraEventi;
            }
            set
            {
                if (_visualizzaIgnoraEventi == value)
                {
                    return;
                }

                _visualizzaIgnoraEventi = value;
                RaisePropertyChanged("VisualizzaIgnoraEventi");
            }
        }

        /// <summary>
        /// False after every type change.
        /// </summary>
        private bool _ignoraEventi;
        public bool IgnoraEventi
        {
            get
            {
                return _ignoraEventi;
            }
            set
            {
                if (_ignoraEventi == value)
                {
                    return;
                }

                _ignoraEventi = value;
                RaisePropertyChanged("IgnoraEventi");
            }
        }

        private bool _visualizzaApn;

        public bool VisualizzaApn
        {
            get { return _visualizzaApn; }
            set 
            { 
                if (_visualizzaApn == value)
                {
                    return;
                }

                _visualizzaApn = value;
                RaisePropertyChanged("VisualizzaApn");
            }
        }
        /// <summary>
        /// Takes ApnDefault on each type change.
        /// </summary>
        private string _apn;

        public string Apn
        {
            get { return _apn; }
            set 
            {
                if (_apn == value)
                {
                    return;
                }

                _apn = value;
                RaisePropertyChanged("Apn");
            }
        }
        private bool _visualizzaCentroMessaggi;

        public bool VisualizzaCentroMessaggi
        {
            get { return _visualizzaCentroMessaggi; }
            set 
            { 
                if (_visualizzaCentroMessaggi == value)
                {
                    return;
                }

                _visualizzaCentroMessaggi = value;
                RaisePropertyChanged("VisualizzaCentroMessaggi");
            }
        }

        /// <summary>
        /// Takes CentroMessaggiDefault on each type change.
        /// </summary>
        private string _centroMessaggi;

        public string CentroMessaggi
        {
            get { return _centroMessaggi; }
            set
            {
                if (_centroMessaggi == value)
                {
                    return;
                }

                _centroMessaggi = value;
                RaisePropertyChanged("CentroMessaggi");
            }
        }
        private bool _visualizzaTelefonoCentrale;

        public bool VisualizzaTelefonoCentrale
        {
            get { return _visualizzaTelefonoCentrale; }
            set 
            { 
                if (_visualizzaTelefonoCentrale == value)
                {
                    return;
                }

                _visualizzaTelefonoCentrale = value;
                RaisePropertyChanged("VisualizzaTelefonoCentrale");
            }
        }
        private string _telefonoCentrale;

        /// <summary>
        /// Null after every type change and sent as entered.
        /// </summary>
        public string TelefonoCentrale
        {
            get { return _telefonoCentrale; }
            set 
            {
                if (_telefonoCentrale == value)
                {
                    return;
                }

                _telefonoCentrale = value;
                RaisePropertyChanged("TelefonoCentrale");
            }
        }
        #endregion Virtuali
        #endregion Properties

        #region Comandi
        /// <summary>
        /// Runs ExeInviaComando. It is created in the constructor and never replaced.
        /// </summary>
        public ICommand InviaComando { get; private set; }

        /// <summary>
        /// async void because it is the command's action. Loading covers only the request, so it is
        /// already false when any message appears.
        /// </summary>
        private async void ExeInviaComando()
        {
            Loading = true;
            // Every field is sent whatever its visibility flag. The reply is a string, or null
            // when the request could not be made.
            string risposta = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.ModificaPerifericaComunicazione(_idCentrale, TipoPerifericaComunicazioneSelezionata,
                ModelloSelezionato, Username, Password, Codice, Porta, Imei, Seriale, InterrogazioneMassiva, IpStatico, IgnoraEventi, Apn, CentroMessaggi, TelefonoCentrale);
            Loading = false;
            // A null reply means no connection. Exactly "OK" is success and leaves the page. A
            // reply starting with "OK-" is success with extra text and stays on the page. Anything
            // else is shown as an error.
            switch (risposta)
            {
                case null:
                    {
                        await ShowInternetAssente();
                        break;
                    }
                case "OK":
                    {
                        await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_PerifericaModificata"));
                        await NavigaIndietro();
                        break;
                    }
                default:
                    {
                        // Substring(3) removes the "OK-" prefix, so "OK-xyz" displays "xyz".
                        if (risposta.StartsWith("OK-"))
                        {
                            // l'invio del comando è riuscito, ma la periferica ha restituito un messaggio informativo
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), risposta.Substring(3));
                        }
                        else
                        {
                            // The raw reply text is shown as the error.
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), risposta);
                        }
                        break;
                    }
            }
            Loading = false;
        }
        #endregion // Comandi
    }
}
