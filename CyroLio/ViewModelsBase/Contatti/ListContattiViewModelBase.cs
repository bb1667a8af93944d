/*
 * Shows the contacts of either a central or a client, chosen by a flag given at construction, with
 * the id selecting whose contacts to fetch. The constructor only stores the id and flag and sets
 * the loading text, so the list is fetched only when the Refresh command runs. A null result is
 * treated as no connection and leaves the previous list in place.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using ModelProject;

namespace CyroLio.ViewModelsBase.Contatti
{
    public abstract class ListContattiViewModelBase: ViewModelBase
    {
        private bool _isRefreshing;
        private ObservableCollection<ContattoEsportato> _contatti;
        private readonly Guid _id;
        private readonly bool _isCentrale;
        private string _messaggioPerUtente;

        protected ListContattiViewModelBase(Guid id, bool centrale)
        {
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Contatti");
            _id = id;
            _isCentrale = centrale;
            Refresh = new RelayCommand(ExeRefresh);
        }

        private async Task LoadContatti()
        {
            IsRefreshing = true;
            // When centrale is true the centrals repository is asked, and when it is false the
            // clients repository is asked, both with the same id.
            var contatti = _isCentrale ? await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetContattiCentrale(_id) : await CostantiApp.UnitOfWork.ContestoOnline.RepositoryClienti.GetContattiCliente(_id);
            // Set whatever the result, so the loading text is replaced after the first response
            // even when the fetch fails.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Contatti");
            IsRefreshing = false;

            if (contatti == null)
                await ShowInternetAssente();
            else
            {
                // A new collection replaces the old one, which raises a single change for Contatti
                // rather than one per item.
                Contatti = new ObservableCollection<ContattoEsportato>(contatti);
            }
        }

        public ObservableCollection<ContattoEsportato> Contatti
        {
            get => _contatti;
            set
            {
                if (_contatti == value)
                    return;
                _contatti = value;
                RaisePropertyChanged(() => Contatti);
            }
        }
        public string MessaggioPerUtente
        {
            get => _messaggioPerUtente;
            set
            {
                if (_messaggioPerUtente == value)
                    return;
                _messaggioPerUtente = value;
                RaisePropertyChanged(() => MessaggioPerUtente);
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
                RaisePropertyChanged(() => IsRefreshing);
            }
        }
        protected abstract Task ShowInternetAssente();
        public ICommand Refresh { get; private set; }
        private async void ExeRefresh()
        {
            await LoadContatti();
        }

    }

}
