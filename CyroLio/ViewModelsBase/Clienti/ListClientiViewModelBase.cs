/*
 * Fetches the full client list into a static list and shows a filtered copy of it. CaricaDati
 * fetches the data and then runs Filtra with the current search text, and the FiltroRicerca setter
 * also runs Filtra. Both paths end in ExeFiltra, which replaces Clienti with a new collection.
 * Because the full list is static, all instances share it, and a refresh in one of them replaces
 * the data the others filter. Tapping a client passes it, with a title, to the derived class for
 * navigation.
 */
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyroLio.ViewModelsBase.Clienti
{
    public abstract class ListClientiViewModelBase : ViewModelBase
    {
        private ObservableCollection<ClienteEsportato> _clienti;
        /// <summary>
        /// Static, so it is shared by all instances. It is null until a load succeeds, and it is
        /// null again after a load that returns null.
        /// </summary>
        private static List<ClienteEsportato> _clientiTotali;
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        private string _filtroRicerca;
        private readonly bool _mostraRefreshing;

        protected ListClientiViewModelBase(bool mostraRefreshing = false)
        {
            _mostraRefreshing = mostraRefreshing;
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Clienti");
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<ClienteEsportato>(ExeTap);
            Filtra = new RelayCommand<string>(ExeFiltra);
            // Started without awaiting, so the constructor returns before the data arrives.
            CaricaDati();
        }
        private async Task CaricaDati()
        {
            // The spinner is turned on only when the instance was built with mostraRefreshing, but
            // it is turned off after every fetch.
            if (_mostraRefreshing)
                IsRefreshing = true;
            Clienti?.Clear();
            _clientiTotali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryClienti.GetClienti(false);
            // The empty-list text replaces the loading text once the first response is back, even
            // when that response is null.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Clienti");
            IsRefreshing = false;

            // A null result means no connection, and the static list stays null. If Filtra then
            // runs, it treats the missing list as empty.
            if (_clientiTotali == null)
                await ShowInternetAssente();
            else
            {
                Filtra.Execute(_filtroRicerca);
            }
        }
        public string FiltroRicerca
        {
            get => _filtroRicerca;
            set
            {
                if (_filtroRicerca == value)
                    return;
                _filtroRicerca = value;
                RaisePropertyChanged(nameof(FiltroRicerca));
                Filtra.Execute(_filtroRicerca);
            }
        }

        public ObservableCollection<ClienteEsportato> Clienti
        {
            get => _clienti;
            set
            {
                if (_clienti == value)
                    return;
                _clienti = value;
                RaisePropertyChanged(nameof(Clienti));
                RaisePropertyChanged(() => IsRefreshing);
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
                RaisePropertyChanged(nameof(MessaggioPerUtente));
            }
        }
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }
        public ICommand Refresh { get; private set; }
        private void ExeRefresh()
        {
            _ = CaricaDati();
        }
        public ICommand Tap { get; private set; }
        protected async void ExeTap(ClienteEsportato cliente)
        {
            // Example: Numero 42 and Nome "Rossi" give the title "42 • Rossi".
            string titolo = cliente.Numero + " • " + cliente.Nome;
            await NavigaPaginaCliente(cliente, titolo);
        }
        public ICommand Filtra { get; private set; }
        protected void ExeFiltra(string filtro)
        {
            // Null or empty text shows every client. Whitespace-only text takes the other branch,
            // where splitting yields no terms and every client is kept.
            if (string.IsNullOrEmpty(filtro))
                Clienti = new ObservableCollection<ClienteEsportato>(_clientiTotali ?? new List<ClienteEsportato>());
            else
            {
                filtro = filtro.ToLower().Trim();

                var clienti = new List<ClienteEsportato>(_clientiTotali ?? new List<ClienteEsportato>());
                // Every word must match, because each pass narrows the previous result. Example:
                // "ros 42" keeps clients whose lowercased name contains "ros" and whose number
                // contains "42". Duplicate words are dropped first because they cannot change the
                // result.
                var split = filtro.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if (split.Any())
                {
                    split = split.Distinct().ToArray();

                    foreach (var s in split)
                    {
                        clienti = clienti.Where(c => c.Nome.ToLower().Contains(s) || c.Numero.ToString().Contains(s)).ToList();
                    }
                }
                Clienti = new ObservableCollection<ClienteEsportato>(clienti);
            }
            IsRefreshing = false;
        }
        public abstract Task ShowInternetAssente();
        protected abstract Task NavigaPaginaCliente(ClienteEsportato cliente, string titolo);
    }
}
