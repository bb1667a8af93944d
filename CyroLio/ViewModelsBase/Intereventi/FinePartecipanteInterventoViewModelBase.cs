/*
 * Drives the screen where one participant's work on an intervention is concluded. The constructor
 * builds the selectable distance-calculation options and preselects the operator's stored choice.
 * Changing the selection recomputes whether the "ignore technician's base" option is shown. The
 * Fine command asks for confirmation, optionally reads the device position, and sends the
 * conclusion online. It then reports the outcome through the abstract dialog and navigation hooks
 * that each platform subclass supplies.
 */
using System;
using Interfacce;
using ModelProject;
using ModelProject.Bidirezionalita;
using CyroLio.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Threading.Tasks;
using TicketEnumerazioni;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public abstract class FinePartecipanteInterventoViewModelBase : ViewModelBase
    {
        private readonly OperatoreInterventoEsportato _operatoreIntervento;
        private readonly Guid _idIntervento;
        private EnumViewModel<CalcolaDistanza> _distanzaSelezionata;
        private bool _loading;

        protected FinePartecipanteInterventoViewModelBase(Guid idIntervento, OperatoreInterventoEsportato operatoreIntervento)
        {
            _idIntervento = idIntervento;
            _operatoreIntervento = operatoreIntervento;

            Distanze = EnumCalcolaDistanzaHelper.ListaSelezionabiliRelazioneOperatoreIntervento.Select(
                (CalcolaDistanza d) => new EnumViewModel<CalcolaDistanza>(d, StringGetter.GetString(d))).ToList();
            // The first option is the default whenever the operator has no stored choice or the
            // stored one is not in the list. First throws if the list is empty.
            DistanzaSelezionata = Distanze.First();
            if (operatoreIntervento.CalcolaDistanza.HasValue)
            {
                // The stored value is split into a list option id (Item1) and a flag (Item2) that
                // decides the initial ignore-base setting.
                var valore = EnumCalcolaDistanzaHelper.ToValoreCompila(operatoreIntervento.CalcolaDistanza.Value);
                var distanza = Distanze.FirstOrDefault(d => d.Id == valore.Item1);
                if (distanza != null)
                {
                    DistanzaSelezionata = distanza;
                    // This runs after the assignment above has already recomputed
                    // VisibileIgnoraSedeTecnico. The box therefore starts ticked only when the
                    // option is visible and Item2 is false.
                    IgnoraSedeTecnico = VisibileIgnoraSedeTecnico && !valore.Item2;
                }

            }
        }

        public abstract void GoBack();
        protected abstract Task ShowInternetAssente();
        protected abstract Task<bool> ChiediConferma(string titolo, string messaggio);
        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        public System.Collections.Generic.List<EnumViewModel<CalcolaDistanza>> Distanze { get; set; }

        public EnumViewModel<CalcolaDistanza> DistanzaSelezionata
        {
            get => _distanzaSelezionata;
            set
            {
                if (_distanzaSelezionata == value) return;
                _distanzaSelezionata = value;
                CheckVisibileIgnoraSedeTecnico();
            }
        }

        public bool IgnoraSedeTecnico { get; set; }
        public bool VisibileIgnoraSedeTecnico { get; set; }

        private void CheckVisibileIgnoraSedeTecnico()
        {
            // The option is shown only when the selected mode allows ignoring the operator's base
            // and that operator actually has a located base.
            var visibile = EnumCalcolaDistanzaHelper.IgnoraSedeOperatore(DistanzaSelezionata.Id)
                           && _operatoreIntervento.HaSedeLocalizzata;

            if (VisibileIgnoraSedeTecnico == visibile) return;

            VisibileIgnoraSedeTecnico = visibile;
            RaisePropertyChanged(() => VisibileIgnoraSedeTecnico);
        }

        public bool Loading
        {
            get => _loading;
            set
            {
                if (_loading == value) return;
                _loading = value;
                RaisePropertyChanged(nameof(Loading));
            }
        }

        /// <summary>
        /// The getter builds a new command on each read. It can run only while a distance is
        /// selected and no request is in progress.
        /// </summary>
        public System.Windows.Input.ICommand Fine => new RelayCommand(ExeFine,
            () => DistanzaSelezionata != null && !Loading);

        private async void ExeFine()
        {
            if (! await ChiediConferma(CostantiApp.ResourceManager.GetString("TitoloMessaggio_FineIntervento"), CostantiApp.ResourceManager.GetString("Messaggio_ConfermaFineIntervento")))
                return;
            Loading = true;
            // The device position is read only when the participant being closed is the logged-in
            // user. For anyone else, the coordinates are sent as null.
            PosizioneCorrente posizione = _operatoreIntervento.IdOperatore == CostantiApp.Utente.IdOperatore
                ? await CostantiApp.UnitOfWork.ProviderDevice.GetPosizioneCorrente()
                : null;
            // The ignore-base flag is sent as true only while the option is visible. A tick left
            // over from an earlier mode that showed the option is therefore dropped.
            var concludi = new ConcludiOperatoreIntervento(_idIntervento, _operatoreIntervento.IdOperatore, null,
                DistanzaSelezionata.Id, VisibileIgnoraSedeTecnico && IgnoraSedeTecnico, posizione?.Latitudine,
                posizione?.Longitudine, OrigineTicket.AppDipendente);
            var risultato = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryInteventi.ConcludiOperatoreIntervento(concludi);
            // Loading is cleared before any dialog appears, so the command becomes available again
            // while the message is shown.
            Loading = false;

            // A null result is treated as missing connectivity. "OK" marks the local participant
            // as closed and then navigates back. Any other string shows a generic error and keeps
            // the user on the screen.
            switch (risultato)
            {
                case null:
                    await ShowInternetAssente();
                    break;
                case "OK":
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_ConclusoPartecipanteIntervento"));
                    _operatoreIntervento.StatoTecnico = StatoIntervento.Chiuso;
                    GoBack();
                    break;
                default:
                    await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
                    break;
            }
        }
    }
}
