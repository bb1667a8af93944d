/*
 * Shows one ticket's message history and lets the user post a reply. The constructor starts
 * LoadTicket without awaiting it. CanChat is false until the ticket arrives, and it stays false
 * for completed tickets, which also keeps the send command disabled. A successful send appends the
 * new message locally to both the ticket model and the observable list, without reloading the
 * ticket.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
namespace CyroLio.ViewModelsBase.Ticket
{
    public abstract class TicketViewModelBase : ViewModelBase
    {
        private readonly Guid _idTicket;
        private string _nuovoMessaggio;
        private bool _canChat;
        private ObservableCollection<AggiornamentoTicketEsportato> _aggiornamenti;
        private TicketEsportato _ticket;

        protected abstract Task MostraMessaggio(string titolo, string messaggio);
        protected abstract Task ShowInternetAssente();

        protected TicketViewModelBase(Guid idTicket)
        {
            _idTicket = idTicket;
            LoadTicket();
        }

        private async Task LoadTicket()
        {
            // Reset first, so chatting stays off while the fetch is in progress and also when it
            // fails.
            CanChat = false;
            Ticket = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetTicket(_idTicket);
            if (Ticket == null)
            {
                await ShowInternetAssente();
                return;
            }
            // The observable collection is built as a copy of the model's list, so later additions
            // must go to both; see ExeInviaMessaggio.
            Aggiornamenti = new ObservableCollection<AggiornamentoTicketEsportato>(Ticket.Aggiornamenti);
            CanChat = Ticket.StatoTicket != TicketEnumerazioni.StatoTicket.Completato;
        }
        public bool CanChat
        {
            get => _canChat;
            set
            {
                if (_canChat == value)
                    return;
                _canChat = value;
                RaisePropertyChanged(nameof(CanChat));
            }
        }
        public ObservableCollection<AggiornamentoTicketEsportato> Aggiornamenti
        {
            get => _aggiornamenti;
            set
            {
                if (_aggiornamenti == value)
                    return;
                _aggiornamenti = value;
                RaisePropertyChanged(() => Aggiornamenti);
            }
        }

        public string NuovoMessaggio
        {
            get => _nuovoMessaggio;
            set
            {
                if (_nuovoMessaggio == value)
                    return;
                _nuovoMessaggio = value;
                RaisePropertyChanged(nameof(NuovoMessaggio));
                // Each read of InviaMessaggio builds a new command, so announcing it lets the
                // binding pick up a command whose CanExecute reflects the new text.
                RaisePropertyChanged(() => InviaMessaggio);
            }
        }

        public TicketEsportato Ticket
        {
            get => _ticket;
            private set
            {
                if (_ticket == value)
                    return;
                _ticket = value;
                RaisePropertyChanged(nameof(Ticket));
            }
        }

        public ICommand InviaMessaggio => new RelayCommand(ExeInviaMessaggio, CanInviaMessaggio);

        private async void ExeInviaMessaggio()
        {
            // Users who cannot create tickets cannot reply either; they get an error and nothing
            // is sent.
            if (!CostantiApp.Utente.PuoCreareTicket)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_NonPuoiRispondereChat"));
                return;
            }

            // The fifth argument is the negation of IsOperatore, while FromAzienda below takes
            // IsOperatore as is.
            var dataAggiornamento = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.SendSegnalazioni(Ticket.IdCentrale, NuovoMessaggio, null, null, !CostantiApp.Utente.IsOperatore, null, Ticket.IdTicket);
            if (dataAggiornamento == null)
            {
                await ShowInternetAssente();
                return;
            }
            DateTime data = DateTime.Now;
            // The response is either a timestamp or "True". With "True" the failed parse leaves
            // data at DateTime.MinValue, so data is set back to DateTime.Now. Any other text is
            // shown as an error and nothing is added.
            if (!DateTime.TryParse(dataAggiornamento, out data) && dataAggiornamento != "True")
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                return;
            }
            if (dataAggiornamento == "True")
                data = DateTime.Now;

            // Built before NuovoMessaggio is cleared, so it keeps the sent text. Clearing
            // afterwards also disables sending until new text is typed.
            AggiornamentoTicketEsportato aggiornamento = new AggiornamentoTicketEsportato { Messaggio = NuovoMessaggio, FromAzienda = CostantiApp.Utente.IsOperatore, DataAggiornamento = data, Nome = CostantiApp.Utente.NomeCognome };
            // Added both to the model's list and to its separate observable copy, so the two stay
            // in step without a reload.
            Ticket.Aggiornamenti.Add(aggiornamento);
            Aggiornamenti.Add(aggiornamento);
            NuovoMessaggio = string.Empty;
            RaisePropertyChanged(() => Aggiornamenti);
        }

        /// <summary>
        /// Sending needs non-empty text and an open ticket; whitespace-only text still passes this
        /// check.
        /// </summary>
        private bool CanInviaMessaggio() => !string.IsNullOrEmpty(NuovoMessaggio) && CanChat;
    }
}
