/*
 * Lets an operator pick a vehicle from a server list and take it, or release the one they hold,
 * with dialogs left to subclasses through three abstract methods. Construction starts loading the
 * list without waiting, sorts it, and marks as current the vehicle whose id matches the signed-in
 * user's vehicle id. Both commands ask for confirmation, call the vehicle repository and read its
 * string reply: "OK" means success, null means no connection, anything else a generic error. After
 * a success AggiornaIdVeicoloOperatore writes the new id to the user and re-syncs the current
 * vehicle, the selection and both commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using ModelProject.Bidirezionalita;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Veicoli
{
    /// <summary>
    /// Classe per la gestione dei veicoli con la icona dell'operatore
    /// </summary>
    public abstract class VeicoloOperatoreViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Null after a failed load, empty when the server returned no vehicles.
        /// </summary>
        private ObservableCollection<VeicoloEsportato> _veicoli;
        private VeicoloEsportato _veicoloSelezionato;
        /// <summary>
        /// The list item whose id matches the user's IdVeicoloOperatore, or null when the user
        /// holds none or it is not in the list.
        /// </summary>
        private VeicoloEsportato _veicoloCorrente;
        private bool _isRefreshing;
        private string _messaggioPerUtente;

        #region Metodi protetti

        protected abstract Task ShowInternetAssente();

        /// <summary>
        /// A false result aborts the command before any server call.
        /// </summary>
        protected abstract Task<bool> ChiediConferma(string titolo, string messaggio);

        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        #endregion

        #region Costruttore

        protected VeicoloOperatoreViewModelBase()
        {
            // Not awaited: the constructor returns while the list is still loading, and
            // IsRefreshing stays true until the load ends.
            LoadVeicoli();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Veicoli abilitati alla creazione di interventi
        /// </summary>
        public ObservableCollection<VeicoloEsportato> Veicoli
        {
            get => _veicoli;
            set
            {
                if (_veicoli == value)
                {
                    return;
                }

                _veicoli = value;
                RaisePropertyChanged(() => Veicoli);
            }
        }

        /// <summary>
        /// Veicolo selezionato nella lista
        /// </summary>
        public VeicoloEsportato VeicoloSelezionato
        {
            get => _veicoloSelezionato;
            set
            {
                if (_veicoloSelezionato == value)
                {
                    return;
                }

                _veicoloSelezionato = value;
                RaisePropertyChanged(() => VeicoloSelezionato);
                // The command getter builds a new RelayCommand on every read, so raising its name
                // makes bound views fetch a fresh one and re-check whether it can run with the new
                // selection.
                RaisePropertyChanged(() => PrendiVeicolo);
            }
        }

        /// <summary>
        /// Veicolo che ha l'icona dell'operatore
        /// </summary>
        public VeicoloEsportato VeicoloCorrente
        {
            get => _veicoloCorrente;
            set
            {
                if (_veicoloCorrente == value)
                {
                    return;
                }

                _veicoloCorrente = value;
                RaisePropertyChanged(() => VeicoloCorrente);
                // Re-publishes the release command so its can-run check sees the new current
                // vehicle.
                RaisePropertyChanged(() => ScaricaVeicolo);
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }

                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        /// <summary>
        /// Messaggio da visualizzare nel caso non ci siano veicoli.
        /// </summary>
        public string MessaggioPerUtente
        {
            get => _messaggioPerUtente;
            set
            {
                if (_messaggioPerUtente == value)
                {
                    return;
                }

                _messaggioPerUtente = value;
                RaisePropertyChanged(() => MessaggioPerUtente);
            }
        }

        #endregion

        #region Metodi privati

        private async Task LoadVeicoli()
        {
            // Shown while loading; replaced by the no-vehicles text once the call ends, whatever
            // it returned.
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Veicoli");
            IsRefreshing = true;

            List<VeicoloEsportato> listaVeicoli = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryVeicoli.GetVeicoli();

            if (listaVeicoli != null)
            {
                // Sorted by vehicle number, then by name when numbers are equal.
                Veicoli = new ObservableCollection<VeicoloEsportato>(listaVeicoli
                    .OrderBy(v => v.NumeroVeicolo).ThenBy(v => v.Nome));
            }
            else
            {
                Veicoli = null;
            }

            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Veicoli");
            IsRefreshing = false;
            // Runs after the list is replaced so the match uses the new items; a null list or no
            // matching id leaves no current vehicle.
            VeicoloCorrente = Veicoli?.FirstOrDefault(v => v.IdVeicolo == CostantiApp.Utente.IdVeicoloOperatore);
            VeicoloSelezionato = null;

            // The no-connection dialog comes last, after the list, message and flags are already
            // reset.
            if (listaVeicoli == null)
            {
                await ShowInternetAssente();
            }
        }

        private void AggiornaIdVeicoloOperatore(Guid? idVeicolo)
        {
            CostantiApp.Utente.IdVeicoloOperatore = idVeicolo;
            // Taking a vehicle clears the pick, which turns the take command off; releasing keeps
            // the pick.
            if (idVeicolo != null)
            {
                VeicoloSelezionato = null;
            }
            // SingleOrDefault expects unique vehicle ids in the list and throws if two match; a
            // null id always gives no current vehicle.
            VeicoloCorrente = idVeicolo != null ? Veicoli?.SingleOrDefault(v => v.IdVeicolo == idVeicolo) : null;
            // Raised even when VeicoloCorrente did not change, because the take command's check
            // also compares with the user's id, which has just changed.
            RaisePropertyChanged(() => PrendiVeicolo);
            RaisePropertyChanged(() => ScaricaVeicolo);
        }
        #endregion

        #region Command

        #region PrendiVeicolo

        public ICommand PrendiVeicolo => new RelayCommand(ExePrendiVeicolo,
            () => VeicoloSelezionato != null && VeicoloSelezionato.IdVeicolo != CostantiApp.Utente.IdVeicoloOperatore,
            false);

        private async void ExePrendiVeicolo()
        {
            if (VeicoloSelezionato == null)
            {
                return;
            }

            bool confermaPrendiVeicolo = await ChiediConferma(
                CostantiApp.ResourceManager.GetString("TitoloMessaggio_PrendiVeicolo"),
                CostantiApp.ResourceManager.GetString("Messaggio_ConfermaPrendiVeicolo"));

            if (confermaPrendiVeicolo == false)
            {
                return;
            }

            // Only the vehicle id is sent with the request.
            ModelProject.Bidirezionalita.PrendiVeicolo datiPrendiVeicolo = new ModelProject.Bidirezionalita.PrendiVeicolo { IdVeicolo = VeicoloSelezionato.IdVeicolo };

            string risultato = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryVeicoli.PrendiVeicolo(datiPrendiVeicolo);

            // A reply of "OK" updates local state, null shows the no-connection dialog, and any
            // other text shows the generic error with nothing changed locally.
            switch (risultato)
            {
                case "OK":
                    await MostraMessaggio(
                        CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"),
                        CostantiApp.ResourceManager.GetString("Messaggio_VeicoloPreso"));

                    // Local state changes only after the success message task completes.
                    AggiornaIdVeicoloOperatore(VeicoloSelezionato.IdVeicolo);
                    break;

                case null:
                    await ShowInternetAssente();
                    break;

                default:
                    await MostraMessaggio(
                        CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                        CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                    break;
            }
        }

        #endregion

        #region ScaricaVeicolo

        public ICommand ScaricaVeicolo => new RelayCommand(ExeScaricaVeicolo, () => VeicoloCorrente != null, false);

        private async void ExeScaricaVeicolo()
        {
            // Checks the user's stored id rather than VeicoloCorrente, which enables the command,
            // so with no stored id nothing happens.
            if (CostantiApp.Utente.IdVeicoloOperatore == null)
            {
                return;
            }

            bool confermaScaricaVeicolo = await ChiediConferma(
                CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"),
                CostantiApp.ResourceManager.GetString("Messaggio_ConfermaScaricaVeicolo"));

            if (confermaScaricaVeicolo == false)
            {
                return;
            }

            // The call takes no vehicle id.
            string risultato = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryVeicoli.ScaricaVeicolo();

            switch (risultato)
            {
                case "OK":
                    await MostraMessaggio(
                        CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"),
                        CostantiApp.ResourceManager.GetString("Messaggio_VeicoloScaricato"));

                    // Null clears the user's id and the current vehicle, which disables this
                    // command and lets a picked vehicle be taken.
                    AggiornaIdVeicoloOperatore(null);
                    break;

                case null:
                    await ShowInternetAssente();
                    break;

                default:
                    await MostraMessaggio(
                        CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"),
                        CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                    break;
            }
        }

        #endregion

        #endregion
    }
}
