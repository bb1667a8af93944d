/*
 * Wraps one stored event record for display on its event page, keeping both the record and the
 * page for later actions. It opens an assistance page linked to the event, builds the
 * Forms-specific view model for each additional-information entry, and shows alerts on the page.
 */
using ModelProject;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Expand.UtilVideo;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali.Eventi;
using CyroLio.ViewModelsBase.Intereventi;
using Stormlion.PhotoBrowser;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali.Eventi
{
    public class EventoViewModel : EventoViewModelBase
    {
        private readonly StoricoEventoEsportato _evento;
        private readonly Page _page;

        public EventoViewModel(StoricoEventoEsportato evento, Page page) : base(evento)
        {
            _evento = evento;
            _page = page;
        }

        public override void ExeApriTicket()
        {
            // The assistance view model receives the event id as well as the panel id, so the
            // ticket refers to this specific event.
            var assistenzaPage = new AssistenzaCentralePage()
            {
                Title = GarveLor.Localization.TextResources.Aiuto,
                BindingContext = new AssistenzaViewModel(IdCentrale, _page, _evento.IdStoricoEvento)
            };

            _page.Navigation.PushAsync(assistenzaPage);
        }

        protected override InformazioniAggiuntiveEventoEsportatoViewModelBase GeneraViewModelInfoAggiuntive(InformazioniAggiuntiveEventoEsportato inf)
        {
            // Each extra-info entry gets this event's page, so any viewer it opens is pushed onto
            // the same navigation stack.
            return new InformazioniAggiuntiveEventoEsportatoViewModel(_page, inf);
        }

        /// <summary>
        /// A fixed image path is returned whatever media the event carries.
        /// </summary>
        public override string PercorsoImmagineMultimedia => App.ConvertImage("", "icon_notalive");

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, GarveLor.Localization.TextResources.Ok);
        }
    }
}
