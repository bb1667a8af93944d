/*
 * Wraps one exported event-history record for display, passing its fields through read-only and
 * adding two editable inputs, a closing comment and a reservation flag, that feed the close-alarm
 * command. The constructor stores the record, builds the two commands and starts loading the
 * additional-information entries without waiting for them. Info therefore stays an empty list
 * until the online repository answers. Subclasses supply the platform pieces: how each entry
 * becomes a view model, how a message is shown, the media image path and what opening a ticket
 * does.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CyroLio.ViewModelsBase.Utente;
using System.Threading.Tasks;

namespace CyroLio.ViewModelsBase.Centrali.Eventi
{
    public abstract class EventoViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Every read-only property reads from this record, and GetEvento returns it. Because it is
        /// never replaced, those properties never raise change notifications.
        /// </summary>
        private readonly StoricoEventoEsportato _evento;
        private string _commentoChiudi;
        private bool _conRiserva;
        private bool _loading;
        private List<InformazioniAggiuntiveEventoEsportatoViewModelBase> _info = new List<InformazioniAggiuntiveEventoEsportatoViewModelBase>();

        public abstract string PercorsoImmagineMultimedia { get; }
        protected abstract InformazioniAggiuntiveEventoEsportatoViewModelBase GeneraViewModelInfoAggiuntive(InformazioniAggiuntiveEventoEsportato inf);
        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        public abstract void ExeApriTicket();

        protected EventoViewModelBase(StoricoEventoEsportato evento)
        {
            _evento = evento;
            ChiudiAllarme = new RelayCommand(ExeChiudiAllarme);
            ApriTicket = new RelayCommand(ExeApriTicket);
            // Not awaited, so the constructor returns before the entries arrive. Info raises its
            // own change notification when they do.
            ScaricaInfoAggiuntive();
        }

        async Task ScaricaInfoAggiuntive()
        {
            // The request names the record by both the central's id and the event-history id. A
            // null result leaves Info as the empty list from its initializer.
            var info = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryStorici.GetInformazioniAggiuntiveStoricoEventi(_evento.IdCentrale, _evento.IdStoricoEvento);
            if (info != null)
            {
                var infoAggiuntive = info.InfoAggiuntive;
                // The subclass turns each entry into a view model, then the list is sorted by
                // Titolo; OrderBy is stable, so equal titles keep the server order. Info is
                // replaced as a whole, so a single notification refreshes the binding.
                Info = infoAggiuntive.Select(inf =>GeneraViewModelInfoAggiuntive(inf)).OrderBy(s=>s.Titolo).ToList();
            }
        }

        public StoricoEventoEsportato GetEvento()
        {
            return _evento;
        }

        public string CommentoChiudi
        {
            get
            {
                return _commentoChiudi;
            }
            set
            {
                if (_commentoChiudi == value)
                    return;
                _commentoChiudi = value;
                RaisePropertyChanged("CommentoChiudi");
            }
        }

        public bool ConRiserva
        {
            get { return _conRiserva; }
            // Unlike CommentoChiudi, this setter notifies even when the value is unchanged.
            set
            {
                _conRiserva = value;
                RaisePropertyChanged(() => ConRiserva);
            }
        }

        public Guid IdCentrale
        {
            get { return _evento.IdCentrale; }
        }

        public DateTime Data
        {
            get { return _evento.Data; }
        }

        public string Messaggio
        {
            get { return _evento.Messaggio; }
        }

        public string NomeEvento
        {
            get { return _evento.NomeEvento; }
        }

        public string PathImm
        {
            get { return _evento.PathImm; }
        }

        public string TipoEvento
        {
            get { return _evento.TipoEvento; }
        }

        public int EnumEvento
        {
            get { return _evento.EnumEvento; }
        }

        public string MessaggioOriginale
        {
            get { return _evento.MessaggioOriginale; }
        }

        public string NomeRicevitore
        {
            get { return _evento.NomeRicevitore; }
        }

        public string NumeroChiamante
        {
            get { return _evento.NumeroChiamante; }
        }

        public bool HasDatiMultimediali
        {
            get { return _evento.HasDatiMultimediali; }
        }

        /// <summary>
        /// Plain List reports no item changes, so the view only learns of new entries when the
        /// whole list is assigned through this setter.
        /// </summary>
        public List<InformazioniAggiuntiveEventoEsportatoViewModelBase> Info
        {
            get { return _info; }
            set
            {
                _info = value;
                RaisePropertyChanged("Info");
            }
        }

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
                RaisePropertyChanged(() => Loading);
            }
        }

        public UtenteViewModel UtenteLoggato
        {
            get { return CostantiApp.Utente; }
        }

        public ICommand ChiudiAllarme { get; private set; }

        /// <summary>
        /// The comment and the flag are read before the awaited call, so edits made while it is
        /// pending do not change what is sent. A null result shows the command-error message, true
        /// shows the event-closed message, and false shows the generic error. No outcome clears the
        /// inputs.
        /// </summary>
        async void ExeChiudiAllarme()
        {
            var commento = CommentoChiudi;
            // The flag is sent as a byte: 1 when ConRiserva is set, 0 otherwise.
            var riserva = (byte)(ConRiserva ? 1 : 0);

            var res = await CostantiApp.UnitOfWork.ContestoOnline.RepositoryComandi.ChiudiAllarmeTecnico(_evento.IdCentrale, _evento.IdStoricoEvento, commento, riserva);

            if (res == null)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreComandi"));
                return;
            }

            if (res.Value)
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_EventoChiuso"));
                return;
            }
            await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore"), CostantiApp.ResourceManager.GetString("Messaggio_ErroreGenerico"));
        }
        public ICommand ApriTicket { get; private set; }

        public override string ToString()
        {
            return _evento.ToString();
        }
    }
}
