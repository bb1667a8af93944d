/*
 * Lists the command users of one central and lets the user change a user's command code through a
 * three-step prompt. The constructor starts loading the list without waiting, and Refresh reloads
 * it. IsRefreshing is raised during each server call and also blocks new taps. The subclass
 * supplies the dialogs: a code prompt with OK and Cancel, a plain message box, and the
 * no-connection notice. The server answers a code change with a status string, which is mapped to
 * a message.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CyroLio.ViewModelsBase.Centrali.Comandi;

namespace CyroLio.ViewModelsBase.Centrali.Expand
{
    public abstract class ListUtentiComandiViewModelBase : ViewModelBase
    {
        #region fields
        private bool _loading;
        private string _messaggioPerUtente;
        protected readonly Guid IdCentrale;
        private ObservableCollection<UtenteComandiEsportato> _utentiComandi;
        private bool _isRefreshing;
        #endregion

        protected abstract Task<ComandoViewModelBase.RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale, string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla);
        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        protected abstract Task ShowInternetAssente();
        #region ctor

        protected ListUtentiComandiViewModelBase(Guid idCentrale)
        {
            IdCentrale = idCentrale;
            // binding iniziali
            _messaggioPerUtente = CostantiApp.ResourceManager.GetString("Aggiornamento_Utenti");
            Refresh = new RelayCommand(ExeRefresh);
            TapUtente = new RelayCommand<UtenteComandiEsportato>(ExeTapUtente);
            LoadUtentiComandi();
        }

        async Task LoadUtentiComandi()
        {
            IsRefreshing = true;
            var list = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.GetCodiciComandiCentrale(IdCentrale);
            MessaggioPerUtente = CostantiApp.ResourceManager.GetString("No_Utenti");
            IsRefreshing = false;
            // A null or empty result leaves Utenti as it was, which is null before the first
            // successful load. Unlike the outputs list, a failed fetch here shows no connection
            // notice, only the no-users text.
            if (list == null || !list.Any())
                return;

            // Replaced as a whole, so the binding gets one property change.
            Utenti = new ObservableCollection<UtenteComandiEsportato>(list);

        }

        #endregion

        #region properties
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

        public ObservableCollection<UtenteComandiEsportato> Utenti
        {
            get { return _utentiComandi; }
            set
            {
                if (_utentiComandi == value)
                    return;
                _utentiComandi = value;
                RaisePropertyChanged("Utenti");
            }
        }
        public string MessaggioPerUtente
        {
            get
            {
                return _messaggioPerUtente;
            }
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
            get
            {
                return _isRefreshing;
            }
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }
        #endregion

        #region commands generali
        async void ExeRefresh()
        {
            await LoadUtentiComandi();
        }

        public ICommand Refresh { get; private set; }
        #endregion

        #region commands override
        public ICommand TapUtente { get; private set; }
        public async void ExeTapUtente(UtenteComandiEsportato utente)
        {
            // Taps are ignored while a load or a code change is running, because both set
            // IsRefreshing.
            if (IsRefreshing)
                return;
            // Step one asks for the current code. Cancelling any of the three prompts ends the
            // flow without sending anything.
            var risposta0 = await MostraMessaggioRisposta(CostantiApp.ResourceManager.GetString("Messaggio_VecchioCodice"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Passo1"), CostantiApp.ResourceManager.GetString("Ok"), CostantiApp.ResourceManager.GetString("Annulla"));
            if (!risposta0.Ok)
            {
                return;
            }
            var codiceVecchio = risposta0.Codice;
            var risposta1 = await MostraMessaggioRisposta(CostantiApp.ResourceManager.GetString("Messaggio_NuovoCodice"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Passo2"), CostantiApp.ResourceManager.GetString("Ok"), CostantiApp.ResourceManager.GetString("Annulla"));
            if (!risposta1.Ok)
            {
                return;
            }
            var codiceNuovo = risposta1.Codice;
            // The third prompt asks for the new code again. Its answer is compared with the
            // step-two answer using !=, so entering 1234 and then 1243 stops at the mismatch
            // message before any server call.
            var risposta = await MostraMessaggioRisposta(CostantiApp.ResourceManager.GetString("Messaggio_ConfermaCodice"), CostantiApp.ResourceManager.GetString("TitoloMessaggio_Passo3"), CostantiApp.ResourceManager.GetString("Ok"), CostantiApp.ResourceManager.GetString("Annulla"));
            if (!risposta.Ok)
            {
                return;
            }
            var confermaCodiceNuovo = risposta.Codice;
            if (codiceNuovo != confermaCodiceNuovo)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_CodiceNonCorrisponde"));
                return;
            }
            // Raised around the server call so other taps are ignored meanwhile, and cleared
            // before the reply is examined.
            IsRefreshing = true;
            // The request sends the central's id, the old code, the new code and the tapped user's
            // IdUtenteComandi. The list is not reloaded afterwards, whatever the outcome.
            var check = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.CambioCodiceComandi(IdCentrale, codiceVecchio, codiceNuovo, utente.IdUtenteComandi);
            IsRefreshing = false;
            // A null reply is treated as a missing connection.
            if (check == null)
            {
                await ShowInternetAssente();
                return;
            }
            // Matching is exact and case-sensitive. KO-1 shows the invalid-code message, KO-2 the
            // authorization error, and OK-0 the success message. Any other string, including an
            // empty one, gets the generic error.
            switch (check)
            {
                case ("KO-1"):
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_CodiceInseritoNonValido"));
                    break;
                case ("KO-2"):
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreAutorizzazione"));
                    break;
                case ("OK-0"):
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_CodiceCambiatoConSuccesso"));
                    break;
                default:
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                    break;
            }

        }
        #endregion
    }
}
