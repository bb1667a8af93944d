/*
 * Runs a communication test against one centrale's peripheral and exposes the outcome through
 * properties that raise change notifications. The constructor starts Carica without awaiting it.
 * Carica requests the test result from the repository. When nothing comes back, it shows the
 * no-connection message and calls GoBack; otherwise it copies the five result values into the
 * properties.
 */
using GalaSoft.MvvmLight;
using LibreriaComunicazioneComandi.ModelliComandi;
using System;
using System.Threading.Tasks;


namespace CyroLio.ViewModelsBase.Tecnico
{
    public abstract class TestaPerifericaComunicazioneViewModelBase : ViewModelBase
    {
        /// <summary>
        /// The centrale under test. The test runs once, started from the constructor.
        /// </summary>
        private readonly Guid _idCentrale;

        protected TestaPerifericaComunicazioneViewModelBase(Guid idCentrale)
        {
            _idCentrale = idCentrale;
            Loading = false;
            // Not awaited, because a constructor cannot be async. Loading becomes true before the
            // first await inside Carica.
            Carica();
        }

        private async Task Carica()
        {
            Loading = true;
            EsitoTestComunicazioneCentrale ris = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.TestPerifericaComunicazione(_idCentrale);
            Loading = false;
            // A null result means the request itself failed. The test outcome is carried by
            // Riuscito.
            if (ris == null)
            {
                await NoInternet();
            }
            else
            {
                ApplicaRisultato(ris);
            }
            Loading = false;
        }

        /// <summary>
        /// Copies each value through its setter so that every property raises a change
        /// notification.
        /// </summary>
        private void ApplicaRisultato(EsitoTestComunicazioneCentrale ris)
        {
            Messaggio = ris.Messaggio;
            Porta = ris.Porta;
            Riuscito = ris.Riuscito;
            Tempo = ris.Tempo;
            Indirizzo = ris.Indirizzo;
        }

        /// <summary>
        /// GoBack runs only after the ShowInternetAssente task has completed.
        /// </summary>
        private async Task NoInternet()
        {
            await ShowInternetAssente();
            GoBack();
        }

        /// <summary>
        /// In caso di risposta nulla, indichiamo appunto l'assenza di internet e poi navighiamo indietro
        /// </summary>
        protected abstract void GoBack();
        protected abstract Task NavigaIndietro();
        protected abstract Task ShowInternetAssente();
        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        #region Dati centrale

        private bool _loading;
        /// <summary>
        /// Raises PropertyChanged only when the value changes, unlike the result properties below.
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

        /// <summary>
        /// Backing fields for the test result. They keep their defaults of 0, null and false until
        /// ApplicaRisultato runs.
        /// </summary>
        private int _porta;
        private string _messaggio;
        private bool _riuscito;
        private string _tempo;
        private string _indirizzo;

        /// <summary>
        /// Messaggio informativo sulla comunicazione
        /// </summary>
        public string Messaggio
        {
            get { return _messaggio; }
            set
            {
                // These setters have no equality check, so assigning the same value still raises
                // PropertyChanged.
                _messaggio = value;
                RaisePropertyChanged("Messaggio");
            }
        }
        /// <summary>
        /// Se è riuscita la comunicazione
        /// </summary>
        public bool Riuscito
        {
            get { return _riuscito; }
            set
            {
                _riuscito = value;
                RaisePropertyChanged("Riuscito");
            }
        }
        /// <summary>
        /// Tempo trascorso
        /// </summary>
        public string Tempo
        {
            get { return _tempo; }
            set
            {
                _tempo = value;
                RaisePropertyChanged("Tempo");
            }
        }
        /// <summary>
        /// Porta utilizzata nella comunicazione
        /// </summary>
        public int Porta
        {
            get { return _porta; }
            set
            {
                _porta = value;
                RaisePropertyChanged("Porta");
            }
        }

        /// <summary>
        /// L'indirizzo della centrale
        /// </summary>
        public string Indirizzo
        {
            get { return _indirizzo; }
            set
            {
                _indirizzo = value;
                RaisePropertyChanged("Indirizzo");
            }
        }
        #endregion // Dati centrale

    }
}
