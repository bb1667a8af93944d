/*
 * Collects the fields of a new intervention for a fixed client and centrale and submits it to the
 * online repository. The constructor fills the priority and visibility choices from enum values,
 * selects the first of each and starts Load, which fetches the intervention types and selects the
 * first. Picking a type copies its default priority into PrioritaSelezionata. The Crea command
 * asks for confirmation, checks that Titolo and Descrizione are filled, reads the device position
 * and sends a NuovoIntervento. The subclass supplies the dialogs, the no-connection display and
 * back navigation.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using Interfacce;
using ModelProject;
using ModelProject.Bidirezionalita;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public abstract class NuovoInterventoViewModelBase : ViewModelBase
    {
        private readonly Guid _idCliente;
        private readonly Guid _idCentrale;
        private ObservableCollection<TipoInterventoEsportato> _tipiIntervento;
        private TipoInterventoEsportato _tipoSelezionato;
        protected NuovoInterventoViewModelBase(Guid idCliente, Guid idCentrale)
        {
            _idCentrale = idCentrale;
            _idCliente = idCliente;

            // Enum.GetValues returns values ordered by their underlying number, so First below
            // picks the lowest; each label comes from StringGetter.
            IEnumerable<Helpers.EnumViewModel<TicketEnumerazioni.EnumPriorita>> priorita = Enum.GetValues(typeof(TicketEnumerazioni.EnumPriorita)).Cast<TicketEnumerazioni.EnumPriorita>().Select(p => new Helpers.EnumViewModel<TicketEnumerazioni.EnumPriorita>(p, Helpers.StringGetter.GetString(p)));
            ListPriorita = new ObservableCollection<Helpers.EnumViewModel<TicketEnumerazioni.EnumPriorita>>(priorita);
            PrioritaSelezionata = ListPriorita.First();
            IEnumerable<Helpers.EnumViewModel<TicketEnumerazioni.EnumVisibilita>> visibilita = Enum.GetValues(typeof(TicketEnumerazioni.EnumVisibilita)).Cast<TicketEnumerazioni.EnumVisibilita>().Select(v => new Helpers.EnumViewModel<TicketEnumerazioni.EnumVisibilita>(v, Helpers.StringGetter.GetString(v)));
            ListVisibilita = new ObservableCollection<Helpers.EnumViewModel<TicketEnumerazioni.EnumVisibilita>>(visibilita);
            VisibilitaSelezionata = ListVisibilita.First();
            AssegnaAMe = true;
            // Not awaited; TipiIntervento and TipoSelezionato stay null until the types arrive.
            Load();
        }

        public async Task Load()
        {
#pragma warning disable
            var tipi = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.GetTipiIntervento();
            // A null reply becomes an empty list, so the view always gets a collection.
            TipiIntervento = new ObservableCollection<TipoInterventoEsportato>(tipi ?? new System.Collections.Generic.List<TipoInterventoEsportato>());
            // With an empty list the value is null, equal to the initial null, so the setter
            // returns before reading EnumPrioritaDefault.
            TipoSelezionato = TipiIntervento.FirstOrDefault();
#pragma warning restore


        }
        /// <summary>
        /// These input properties raise no PropertyChanged, so values set from code are not pushed
        /// to the view.
        /// </summary>
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public string Telefono { get; set; }
        public bool AssegnaAMe { get; set; }

        public ObservableCollection<CyroLio.Helpers.EnumViewModel<TicketEnumerazioni.EnumPriorita>> ListPriorita { get; set; }
        public CyroLio.Helpers.EnumViewModel<TicketEnumerazioni.EnumPriorita> PrioritaSelezionata { get; set; }

        public ObservableCollection<CyroLio.Helpers.EnumViewModel<TicketEnumerazioni.EnumVisibilita>> ListVisibilita { get; set; }
        public CyroLio.Helpers.EnumViewModel<TicketEnumerazioni.EnumVisibilita> VisibilitaSelezionata { get; set; }



        public ObservableCollection<TipoInterventoEsportato> TipiIntervento
        {
            get
            {
                return _tipiIntervento;
            }
            set
            {
                if (_tipiIntervento == value)
                {
                    return;
                }

                _tipiIntervento = value;
                RaisePropertyChanged("TipiIntervento");
            }
        }

        public TipoInterventoEsportato TipoSelezionato
        {
            get { return _tipoSelezionato; }
            set
            {
                if (_tipoSelezionato == value)
                    return;
                _tipoSelezionato = value;
                // Selecting a type overrides the priority with its default, and SingleOrDefault
                // gives null when no entry has that id. PrioritaSelezionata is a plain
                // auto-property, so its notification is raised by hand.
                if (_tipoSelezionato.EnumPrioritaDefault != PrioritaSelezionata?.Id)
                {
                    PrioritaSelezionata = ListPriorita.SingleOrDefault(p => p.Id == _tipoSelezionato.EnumPrioritaDefault);
                    RaisePropertyChanged(() => PrioritaSelezionata);
                }
                RaisePropertyChanged(() => TipoSelezionato);
            }
        }

        public ICommand Crea
        {
            get
            {
                // A new command on each read.
                return new RelayCommand(ExeCrea);
            }
        }

        protected abstract Task MostraMessaggio(string titolo, string messaggio);
        protected abstract Task<bool> ChiediConferma(string titolo, string messaggio);
        protected abstract Task ShowInternetAssente();
        protected abstract Task GoBack();

        private async void ExeCrea()
        {
            try
            {
                // Confirmation comes before validation; declining leaves the form untouched.
                if (!await ChiediConferma(CostantiApp.ResourceManager.GetString("NuovoIntervento_TitoloMessaggioConferma"), CostantiApp.ResourceManager.GetString("NuovoIntervento_MessaggioConferma")))
                    return;
                // Whitespace-only text counts as missing.
                if (string.IsNullOrWhiteSpace(Titolo) || string.IsNullOrWhiteSpace(Descrizione))
                {
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_CompilaCampi"));
                    return;
                }
                // The position may be null; the coordinates are then sent as null and the
                // submission still goes ahead.
                PosizioneCorrente Posizione = await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente();
                // TecnicoAssegnato is the current operator only when AssegnaAMe is set. With no
                // type selected, reading TipoSelezionato.Id throws and the catch below shows the
                // generic error.
                NuovoIntervento intervento = new NuovoIntervento
                {
                    IdCliente = _idCliente,
                    IdCentrale = _idCentrale,
                    Titolo = Titolo,
                    Descrizione = Descrizione,
                    Priorita = PrioritaSelezionata.Id,
                    Telefono = Telefono,
                    Visibilita = VisibilitaSelezionata.Id,
                    TecnicoAssegnato = AssegnaAMe ? CostantiApp.Utente.IdOperatore : null,
                    TipoIntervento = TipoSelezionato.Id,
                    LatitudineOperatore = Posizione?.Latitudine,
                    LongitudineOperatore = Posizione?.Longitudine,
                    Origine = TicketEnumerazioni.OrigineTicket.AppAndroid
                };
                string res = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.NuovoIntervento(intervento);
                // A null reply means no connection; any reply other than exactly OK is a failure.
                if (res != null)
                {
                    switch (res)
                    {
                        case "OK":
                            {
                                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("NuovoIntervento_MessaggioCreazioneRiuscita"));
                                // Leaves the page only after the success message has completed.
                                await GoBack();
                            }
                            break;
                        default:

                            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                            break;
                    }

                }
                else
                {
                    await ShowInternetAssente();
                }
            }
            catch (Exception)
            {
                // Catches any exception from the dialogs, the position lookup or the request;
                // since ExeCrea is async void, nothing escapes to the caller.
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));

            }
        }
    }

}
