/*
 * Base for pages that show one central unit: most properties read straight from the
 * CentraleEsportata passed at construction. The equipment list is fetched later by
 * CaricaAttrezzatura and exposed both as a collection and as one newline-joined string. The
 * logged-in user's operator flags gate the sensitive info, the contract name and remote
 * intervention creation. Derived classes provide the messages, the navigation and the opening of
 * the navigator, which the constructor binds to ApriNavigatore.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ColorConverters;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using CyroLio.ViewModelsBase.Utente;

namespace CyroLio.ViewModelsBase.Centrali
{
    /// <summary>
    /// Questo è un view model base per le pagine che mostrano i dettagli di una centrale.
    /// </summary>
    public abstract class CentraleViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Public readonly field; every pass-through property below reads from it on each access.
        /// </summary>
        public readonly CentraleEsportata Centrale;
        private ObservableCollection<string> _attrezzatura;

        private bool _loading;

        protected CentraleViewModelBase(CentraleEsportata centrale)
        {
            Centrale = centrale;
            ApriNavigatore = new RelayCommand(ExeApriNavigatore);
        }

        protected abstract void MostraMessaggio(string messaggio,string titolo);
        protected abstract void ShowInternetAssente();
        protected abstract Task NavigaACreazioneIntervento();
        protected abstract void ExeApriNavigatore();

        public async Task CaricaAttrezzatura()
        {
            Loading = true;
            var attrezzatura = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryCentrali.GetAttrezzaturaCentrale(Centrale.IdCentrale);
            // A null result becomes an empty list, so the previous equipment is cleared and
            // ListaAttrezzatura yields an empty string.
            if (attrezzatura != null)
                Attrezzatura = new ObservableCollection<string>(attrezzatura);
            else
                Attrezzatura = new ObservableCollection<string>();
            Loading = false;
        }

        public bool PuoVisualizzareInfoSensibili => CostantiApp.Utente.IsOperatore && CostantiApp.Utente.PuoVisualizzareInfoSensibili;

        /// <summary>
        /// Needs a customer linked to the unit and an operator with the remote-intervention right;
        /// CreaIntervento also uses it as its enablement check.
        /// </summary>
        public bool CanCreareInterventoDaRemoto => IdCliente != null && CostantiApp.Utente.IsOperatore && CostantiApp.Utente.PuoCreareInterventoDaRemoto;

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

        public string Modello => Centrale.Modello;
        public int? IdModelloCentrale => Centrale.IdModelloCentrale;
        public int? IdPerifericaComunicazione => Centrale.IdPerifericaComunicazione;
        public string CodiceInstallatore => Centrale.CodiceInstallatore;
        public string NomeCentrale => Centrale.NomeCentrale;
        public string NomeCliente => Centrale.NomeCliente;
        public Guid IdCentrale => Centrale.IdCentrale;
        public Guid? IdCliente => Centrale.IdCliente;
        public string IdNumerico => Centrale.IdNumerico;
        public string Telefono => Centrale.Telefono;
        public bool IsCongelata => Centrale.IsCongelata;
        public bool IsContrattoAttivo => Centrale.IsContrattoAttivo;
        public string IndirizzoCompleto => Centrale.IndirizzoCompleto;
        public DateTime? UltimaTrasmissioneNew => Centrale.UltimaTrasmissioneNew;

        /// <summary>
        /// Non-operators get null here whatever the unit holds.
        /// </summary>
        public string NomeContratto => CostantiApp.Utente.IsOperatore ? Centrale.NomeContratto : null;
        public string Tipologie => Centrale.TipologieImpianto;
        public string Contratti => Centrale.TipologieContratti;
        public string LinkGestione => Centrale.LinkGestione;

        public virtual string Note => Centrale.Note;

        /// <summary>
        /// For example, IdNumerico 1042 and NomeCentrale Negozio give "1042 • Negozio".
        /// </summary>
        public string Title => $"{Centrale.IdNumerico} • {Centrale.NomeCentrale}";
        public double? Latitudine => Centrale.Latitudine;
        public double? Longitudine => Centrale.Longitudine;
        public DateTime? ScadenzaRadio => Centrale.ScadenzaRadio;
        public DateTime? ScadenzaSim => Centrale.ScadenzaSim;
        public DateTime? ScadenzaBatteria => Centrale.ScadenzaBatteria;
        public ArticoloEsportato Batteria => Centrale.Batteria;
        public ObservableCollection<string> Attrezzatura
        {
            get => _attrezzatura;
            set
            {
                if (_attrezzatura == value)
                {
                    return;
                }

                _attrezzatura = value;
                RaisePropertyChanged("Attrezzatura");
                // ListaAttrezzatura is computed from this collection, so it has to be announced
                // along with it.
                RaisePropertyChanged<string>(() => ListaAttrezzatura);
            }
        }

        public string ListaAttrezzatura
        {
            get
            {
                // Aggregate without a seed throws on an empty sequence, so both null and empty
                // return an empty string first.
                if (_attrezzatura == null || !_attrezzatura.Any())
                    return string.Empty;

                // Joins the items with line breaks: Sirena and Tastiera become Sirena, a newline,
                // then Tastiera; a single item comes back unchanged.
                return _attrezzatura.Aggregate((a, b) => a + "\n" + b );
            }
        }

        public UtenteViewModel UtenteLoggato => CostantiApp.Utente;
        public string LinkColor => MaterialColors.Blue;

        /// <summary>
        /// Only derived classes can assign this; the base constructor sets ApriNavigatore but not
        /// ShowAssistenza.
        /// </summary>
        public ICommand ShowAssistenza { get; protected set; }

        /// <summary>
        /// Built anew on each read, so its enablement reflects CanCreareInterventoDaRemoto at the
        /// moment it is read.
        /// </summary>
        public ICommand CreaIntervento => new RelayCommand(() => { NavigaACreazioneIntervento(); }, () => CanCreareInterventoDaRemoto);

        public ICommand ApriNavigatore { get; protected set; }
    }
}
