/*
 * Loads and shows a ticket list for a central, a specific client, or the current user's client,
 * chosen by which id the constructor receives. The constructor starts LoadTicket without awaiting
 * it, and Refresh runs it again. Each run either replaces Ticket with a new collection or, when
 * the repository returns null, calls ShowInternetAssente. Tap delegates to the abstract ExeTap,
 * and the base never assigns ShowAssistenza, leaving it to derived classes.
 */
using GalaSoft.MvvmLight;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace CyroLio.ViewModelsBase.Ticket
{
    public abstract class ListTicketViewModelBase : ViewModelBase
    {
        private ObservableCollection<TicketEsportato> _ticket;
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        private Guid? _idCentrale;
        private Guid? _idCliente;
        private readonly bool _hasCliente;

        protected ListTicketViewModelBase(Guid? idCentrale = null, bool hasCliente = false, bool puoAprireTicket = true, Guid? idCliente = null)
        {
            _idCentrale = idCentrale;
            _hasCliente = hasCliente;
            // Worked cases: with idCentrale, the flag is puoAprireTicket and hasCliente together.
            // With idCliente, it is false, even if idCentrale was also given. With neither id, it
            // keeps its default false and the puoAprireTicket argument has no effect.
            if (_idCentrale.HasValue)
                PuoAprireTicket = puoAprireTicket && _hasCliente;
            _idCliente = idCliente;
            if (_idCliente.HasValue)
                PuoAprireTicket = false;
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Ticket");
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<TicketEsportato>(ExeTap);
            HasIdCentrale = _idCentrale.HasValue;
            LoadTicket();
        }
        private async Task LoadTicket()
        {
            IsRefreshing = true;
            List<TicketEsportato> ticket;
            // idCentrale takes precedence over idCliente. With neither, the current user's
            // IdCliente is used and must have a value, since .Value throws otherwise.
            if (_idCentrale.HasValue)
                ticket = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetTicketCentrale(_idCentrale.Value);
            else if (_idCliente.HasValue)
                ticket = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetTicketCliente(_idCliente.Value);
            else ticket = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryUtenti.GetTicketCliente(CostantiApp.Utente.IdCliente.Value);

            // Set after every fetch, so the loading text gives way to the no-tickets text even
            // when the fetch fails.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Ticket");
            IsRefreshing = false;

            if (ticket == null)
                await ShowInternetAssente();
            else
            {
                Ticket = new ObservableCollection<TicketEsportato>(ticket);
            }

        }
        /// <summary>
        /// A public field, set once in the constructor, that raises no change notification.
        /// </summary>
        public bool HasIdCentrale;

        public Guid? IdCentrale => _idCentrale;
        public bool PuoAprireTicket { get; set; }
        public ObservableCollection<TicketEsportato> Ticket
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
        public string MessaggioPerUtente
        {
            get => _messaggioPerUtente;
            private set
            {
                if (_messaggioPerUtente == value)
                    return;
                _messaggioPerUtente = value;
                RaisePropertyChanged(nameof(MessaggioPerUtente));
            }
        }
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        protected abstract Task ShowInternetAssente();
        public ICommand Refresh { get; private set; }
        private async void ExeRefresh()
        {
            await LoadTicket();
        }

        public ICommand Tap { get; private set; }
        public abstract void ExeTap(TicketEsportato ticket);
        public ICommand ShowAssistenza { get; protected set; }
    }

}
