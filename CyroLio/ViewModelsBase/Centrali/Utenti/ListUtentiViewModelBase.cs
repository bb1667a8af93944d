/*
 * Loads and refreshes the list of users registered on one central unit. The constructor starts the
 * first load and binds Refresh to the same LoadUtenti routine. That routine sets IsRefreshing
 * around the repository call and switches the user message. It then either replaces Utenti or asks
 * the derived class to report a missing connection.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;

namespace CyroLio.ViewModelsBase.Centrali.Utenti
{
    public abstract class ListUtentiViewModelBase : ViewModelBase
    {
        private bool _isRefreshing;
        private string _messaggioPerUtente;
        private ObservableCollection<UtenteCentraleEsportato> _utenti;
        private readonly Guid _idCentrale;

        protected ListUtentiViewModelBase(Guid idCentrale)
        {
            _idCentrale = idCentrale;
            // Shown until the first load returns; LoadUtenti then swaps in the no-users text after
            // any reply, even a null one.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Utenti");
            Refresh = new RelayCommand(ExeRefresh);
            LoadUtenti();
        }

        protected abstract Task ShowInternetAssente();

        private async Task LoadUtenti()
        {
            IsRefreshing = true;
            var utenti = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetUtentiCentrale(_idCentrale);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Utenti");
            // IsRefreshing is cleared before the connection prompt is awaited, so the refresh
            // indicator stops first.
            IsRefreshing = false;
            // On null the previous Utenti list is kept; on success it is replaced, and an empty
            // result gives an empty collection.
            if (utenti == null)
                await ShowInternetAssente();
            else
                Utenti = new ObservableCollection<UtenteCentraleEsportato>(utenti);
        }


        public ObservableCollection<UtenteCentraleEsportato> Utenti
        {
            get
            {
                return _utenti;
            }
            set
            {
                if (_utenti == value)
                    return;
                _utenti = value;
                RaisePropertyChanged("Utenti");
            }
        }

        public string MessaggioPerUtente
        {
            get { return _messaggioPerUtente; }
            set
            {
                if (_messaggioPerUtente == value)
                    return;

                _messaggioPerUtente = value;
                RaisePropertyChanged("MessaggioPerUtente");
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                if (_isRefreshing == value)
                    return;

                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        public ICommand Refresh { get; private set; }

        /// <summary>
        /// async void fits the RelayCommand's void action; it reruns the same load the constructor
        /// starts.
        /// </summary>
        private async void ExeRefresh()
        {
            await LoadUtenti();
        }
    }
}
