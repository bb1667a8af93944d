/*
 * Backs a form that opens a support ticket for one central unit, optionally linked to a history
 * entry. The constructor sets the customer-visibility flags from whether the current user is an
 * operator. It then starts loading ticket types, and that load also shows the opening message to
 * non-operators. The user fills in title, description, type and attachments, and Invia sends
 * everything through the online users repository and reports the outcome. Derived classes supply
 * the messages and the navigation, including the pages for adding and listing attachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using ColorConverters;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Utente;

namespace CyroLio.ViewModelsBase.Centrali
{
    public abstract class AssistenzaViewModelBase : ViewModelBase
    {
        private bool _loading;
        private string _utente;
        private string _titolo;
        private string _descrizione;
        /// <summary>
        /// Both ids are fixed at construction and sent with every ticket; _idStorico stays null
        /// when no history entry is given.
        /// </summary>
        private readonly Guid _idCentrale;
        private readonly Guid? _idStorico;
        private ObservableCollection<TipoTicketEsportato> _tipi;
        private TipoTicketEsportato _tipoSelezionato;
        private bool _visibileCliente;
        private bool _canSetVisibilitaCliente;
        private ObservableCollection<AllegatoTicketEsportato> _allegati;
        private AllegatoTicketEsportato _allegatoSelezionato;

        protected abstract Task ShowInternetAssente();

        protected abstract Task MostraMessaggio(string titolo,string testo);

        protected abstract Task NavigaIndietro();

        protected abstract Task NavigaAggiungiAllegato();

	    protected abstract Task NavigaAllegati();

        protected AssistenzaViewModelBase(Guid idCentrale, Guid? idStorico = null)
        {
            var isOp = CostantiApp.Utente.IsOperatore;
            _idCentrale = idCentrale;
            _idStorico = idStorico;
            _loading = false;
            Invia = new RelayCommand(ExeInvia);
            // Non-operators start with the ticket visible to the customer and cannot change it;
            // operators start with it hidden and can toggle it.
            VisibileCliente = !isOp;
            CanSetVisibilitaCliente = isOp;
			// Starts empty so ExeInvia and ExeRimuoviAllegato always have a collection to work on.
			Allegati = new ObservableCollection<AllegatoTicketEsportato>();
            // Not awaited, so the constructor returns before the types arrive and TipoSelezionato
            // stays null until then; sending in that window gets the fill-in-the-fields warning.
            CaricaTipi();
        }

        private async Task CaricaTipi()
        {
            var tipi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetTipoTicket();

            // A null result leaves Tipi and TipoSelezionato unset; otherwise the first type is
            // preselected, so that field starts out filled.
            if (tipi != null)
            {
                Tipi = new ObservableCollection<TipoTicketEsportato>(tipi);
                TipoSelezionato = Tipi.First();
            }

            if (!CostantiApp.Utente.IsOperatore)
            {

                // The null-conditional covers missing app parameters; a null, empty or
                // whitespace-only message shows nothing.
                var messaggioTicket = CostantiApp.ParametriApp?.MessaggioAperturaTicket;
                if (!string.IsNullOrWhiteSpace(messaggioTicket))
                {
                    MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Informazione"), messaggioTicket);
                }
            }
        }

        public bool CanSetVisibilitaCliente
        {
            get => _canSetVisibilitaCliente;
            set
            {
                _canSetVisibilitaCliente = value;
                RaisePropertyChanged("CanSetVisibilitaCliente");
            }
        }

        public bool VisibileCliente
        {
            get => _visibileCliente;
            set
            {
                _visibileCliente = value;
                RaisePropertyChanged("VisibileCliente");
            }
        }

        public string Utente
        {
            get => _utente;
            set
            {
                if (_utente == value)
                {
                    return;
                }

                _utente = value;
                RaisePropertyChanged("Utente");
            }
        }

        public string Titolo
        {
            get => _titolo;
            set
            {
                if (_titolo == value)
                {
                    return;
                }

                _titolo = value;
                RaisePropertyChanged("Titolo");
            }
        }

        public string Descrizione
        {
            get => _descrizione;
            set
            {
                if (_descrizione == value)
                {
                    return;
                }

                _descrizione = value;
                RaisePropertyChanged("Descrizione");
            }
        }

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

        public ObservableCollection<TipoTicketEsportato> Tipi
        {
            get { return _tipi; }
            set
            {
                _tipi = value;
                RaisePropertyChanged("Tipi");
            }
        }

        public TipoTicketEsportato TipoSelezionato
        {
            get { return _tipoSelezionato; }
            set
            {
                _tipoSelezionato = value;
                RaisePropertyChanged("TipoSelezionato");
            }
        }

        public ObservableCollection<AllegatoTicketEsportato> Allegati
        {
            get => _allegati;
            set
            {
                if (_allegati == value)
                {
                    return;
                }

                _allegati = value;
                RaisePropertyChanged("Allegati");
            }
        }

        public AllegatoTicketEsportato AllegatoSelezionato
        {
            get { return _allegatoSelezionato; }
            set
            {
                if (_allegatoSelezionato == value)
                {
                    return;
                }

                _allegatoSelezionato = value;
                RaisePropertyChanged("AllegatoSelezionato");
                // RimuoviAllegato builds a new command on each read, and its enablement checks
                // AllegatoSelezionato, so announcing it lets the view pick up the enabled state
                // for the new selection.
                RaisePropertyChanged<ICommand>(() => RimuoviAllegato);
            }
        }

        public string NoAllegatiString => CostantiApp.ResourceManager.GetString("No_Allegati");

        public bool IsOperatore => CostantiApp.Utente.IsOperatore;

        public ICommand Invia { get; private set; }


        /// <summary>
        /// Sends only when an operator, or a user with a name entered, has filled title and
        /// description and a type is selected; otherwise shows the fill-in-the-fields warning.
        /// </summary>
        private async void ExeInvia()
        {
            // Ignores the command while a send is in progress, so a double tap cannot open two
            // tickets.
            if (Loading)
                return;

            if (IsOperatore || !string.IsNullOrEmpty(Utente))
                if (!string.IsNullOrEmpty(Titolo) && !string.IsNullOrEmpty(Descrizione) && TipoSelezionato != null)
                {
                    Loading = true;

                    // Operators send under their own full name; other users send under the name
                    // typed in Utente.
                    var username = IsOperatore ? CostantiApp.Utente.NomeCognome : Utente;
                    // The last arguments pass the type id, a customer-visibility flag that is
                    // forced to true for non-operators whatever VisibileCliente holds, and a list
                    // copy of the attachments.
                    var esito = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.NuovoTicket(_idCentrale, Descrizione, Titolo, _idStorico, !CostantiApp.Utente.IsOperatore, username, null, TipoSelezionato.Id,
                        VisibileCliente || !CostantiApp.Utente.IsOperatore,Allegati.ToList());

                    // A null reply is treated as no connection.
                    if (esito == null)
                    {
                        await ShowInternetAssente();
                    }
                    else
                    {
                        // Success is only the exact body {"ris":true} after lowercasing:
                        // {"Ris":True} passes, but {"ris": true} with a space fails and shows the
                        // generic error.
                        if (esito.ToLower() != "{\"ris\":true}")
                        {
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                        }
                        else
                        {
                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_TicketAperto"));

                            //dopo aver creato il ticket, torna indietro oltre la pagina della centrale
                            await NavigaIndietro();
                            await NavigaIndietro();
                        }
                    }
                    // Reached after every reply, success or not, so Invia works again; the return
                    // skips the warning below.
                    Loading = false;
                    return;
                }

            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_CompilaCampi"));
        }

        /// <summary>
        /// A new command is created on each read and only hands off to the derived class's
        /// navigation.
        /// </summary>
        public ICommand ApriAllegati => new RelayCommand(ExeApriAllegati);

        private void ExeApriAllegati()
        {
            NavigaAllegati();
        }

        public ICommand ApriAggiungiAllegato => new RelayCommand(ExeApriAggiungiAllegato);

        private void ExeApriAggiungiAllegato()
        {
            NavigaAggiungiAllegato();
        }

        public ICommand RimuoviAllegato => new RelayCommand(ExeRimuoviAllegato, () => AllegatoSelezionato != null);

        private void ExeRimuoviAllegato()
        {
            if (AllegatoSelezionato == null)
                return;

            // Clearing the selection after removal makes RimuoviAllegato unable to execute until
            // another item is chosen.
            Allegati.Remove(AllegatoSelezionato);
            AllegatoSelezionato = null;
        }

    }
}
