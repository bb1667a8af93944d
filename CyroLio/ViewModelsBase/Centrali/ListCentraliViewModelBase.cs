/*
 * Loads the user's panels, optionally for a single customer, from the online repository, keeps the
 * full result and shows a filtered copy built from the search text. The constructor creates the
 * commands and starts CaricaDati without awaiting it; CaricaDati fetches the list, updates the
 * message and the refresh flag, then runs Filtra with the current search text, which rebuilds
 * Centrali. Tapping an item fetches the panel's full details and hands them to the subclass for
 * navigation. Subclasses supply the no-connection notice, the panel navigation and the add-panel
 * action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;

namespace CyroLio.ViewModelsBase.Centrali
{
    public abstract class ListCentraliViewModelBase : ViewModelBase
    {
        /// <summary>
        /// The full unfiltered list loaded by this instance.
        /// </summary>
        private List<CentraleListItem> _centraliTotali = null;
        private ObservableCollection<CentraleListItem> _centrali;
        private string _messaggioPerUtente;
        private bool _isRefreshing;
        private string _filtroRicerca;
        private bool _mostraRefreshing;
        private Guid? _idCliente;

        /// <summary>
        /// mostraRefreshing decides whether CaricaDati switches the refresh indicator on at start;
        /// a null idCliente is passed unchanged to GetCentraliUtente.
        /// </summary>
        protected ListCentraliViewModelBase(bool mostraRefreshing = false,Guid? idCliente=null)
        {
            _mostraRefreshing = mostraRefreshing;
            // This message is shown while the first load runs and is replaced by the "No_Centrali"
            // text once the fetch returns.
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Centrali");
            _idCliente = idCliente;
            Refresh = new RelayCommand(ExeRefresh);
            Tap = new RelayCommand<CentraleListItem>(ExeTap);
            Filtra = new RelayCommand<string>(ExeFiltra);
            AggiungiCentrale = new RelayCommand(ExeAggiungiCentrale);
            // Not awaited; loading starts in the constructor and finishes later.
            CaricaDati();

        }

        public abstract Task ShowInternetAssente();

        public async Task CaricaDati()
        {
            if (_mostraRefreshing)
                IsRefreshing = true;
            // Clears the visible list before the fetch so stale panels are not shown while
            // waiting.
            Centrali?.Clear();
            // A null result overwrites the previous full list, so ExeFiltra does nothing until a
            // later load succeeds.
            _centraliTotali = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetCentraliUtente(_idCliente);

            // The empty-list message replaces the "updating" text once a reply, or its absence,
            // arrives.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Centrali");
            IsRefreshing = false;

            // On a null result Centrali stays empty, because it was cleared above; otherwise the
            // current search text is applied again, so refreshed data still respects the filter.
            if (_centraliTotali == null)
                await ShowInternetAssente();
            else
                this.Filtra.Execute(_filtroRicerca);
            if (_primoCaricamento)
            {
                _primoCaricamento = false;
            }
        }

        /// <summary>
        /// A null ID returns null without calling the repository; a null from the repository is
        /// passed through as well.
        /// </summary>
        public static async Task<CentraleEsportata> GetCentraleEsportata(Guid? idCentrale)
        {
            if (idCentrale == null)
                return null;
            return await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetCentrale(idCentrale.Value);
        }

        public string FiltroRicerca
        {
            get
            {
                return _filtroRicerca;
            }
            set
            {
                // An unchanged value returns early, which avoids filtering again for nothing.
                if (_filtroRicerca == value)
                    return;
                _filtroRicerca = value;
                RaisePropertyChanged("FiltroRicerca");
                // Every change of the search text filters again at once.
                Filtra.Execute(_filtroRicerca);
            }
        }

        public ObservableCollection<CentraleListItem> Centrali
        {
            get
            {
                return _centrali;
            }
            set
            {
                if (_centrali == value)
                {
                    return;
                }

                _centrali = value;
                RaisePropertyChanged("Centrali");
                // Also refreshes IsRefreshing so the pull indicator stops with the new list.
                RaisePropertyChanged<bool>(() => IsRefreshing);
            }
        }

        public string MessaggioPerUtente
        {
            get { return _messaggioPerUtente; }
            set
            {
                if (_messaggioPerUtente == value)
                {
                    return;
                }

                _messaggioPerUtente = value;
                RaisePropertyChanged("MessaggioPerUtente");
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                // There is no equality check, so every set raises the notification even when the
                // value is the same.
                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        public ICommand Refresh { get; private set; }

        /// <summary>
        /// CaricaDati is not awaited, so the command returns at once while loading continues.
        /// </summary>
        private  void ExeRefresh()
        {
            CaricaDati();
        }

        public ICommand Tap { get; private set; }

        /// <summary>
        /// If the lookup returns null, nothing happens and no message is shown.
        /// </summary>
        protected async void ExeTap(CentraleListItem centraleItem)
        {
            var centrale = await GetCentraleEsportata(centraleItem.IdCentrale);
            if (centrale!=null)
            {
                // The title joins the numeric ID and the name with a bullet, for example "42 •
                // Nord".
                var titolo = $"{centrale.IdNumerico} • {centrale.NomeCentrale}";
                await NavigaPaginaCentrale(centrale, titolo);
            }
        }
        protected abstract Task NavigaPaginaCentrale(CentraleEsportata centrale, string titolo);

        public ICommand Filtra { get; private set; }

        /// <summary>
        /// Every word must match name or numeric ID, case-insensitively: "rossi 12" keeps only
        /// panels containing both "rossi" and "12". Duplicate words are dropped as they change
        /// nothing.
        /// </summary>
        protected void ExeFiltra(string filtro)
        {
            // Nothing to filter before the first successful load.
            if (_centraliTotali == null)
                return;

            if (string.IsNullOrEmpty(filtro))
            {
                Centrali = new ObservableCollection<CentraleListItem>(_centraliTotali);
            }
            else
            {
                // Trace: "  Rossi rossi 12 " becomes "rossi rossi 12", splits into
                // ["rossi","rossi","12"], and Distinct leaves ["rossi","12"].
                filtro = filtro.ToLower().Trim();
                var centrali = new List<CentraleListItem>(_centraliTotali);
                var parole = filtro.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A filter made only of spaces is empty after Trim, gives no words, and so shows
                // the whole list.
                if (parole.Any())
                {
                    parole = parole.Distinct().ToArray();
                    // Each pass narrows the list left by the previous word, so the conditions
                    // combine as AND.
                    foreach (string s in parole)
                        centrali =
                            centrali.Where(
                                c => c.Nome.ToLower().Contains(s) || c.IdNumerico.ToLower().Contains(s)).ToList();
                }
                // A new collection replaces the bound one instead of being edited in place.
                Centrali = new ObservableCollection<CentraleListItem>(centrali);
            }
            // Ends the refresh indicator even when filtering was started by typing.
            IsRefreshing = false;
        }

        public ICommand AggiungiCentrale { get; private set; }

        protected abstract void ShowContrattoNonAttivo();

        protected abstract void ExeAggiungiCentrale();

        /// <summary>
        /// Starts true and is set to false at the end of the first CaricaDati that completes.
        /// </summary>
        private bool _primoCaricamento = true;
    }
}
