/*
 * The expanded menu of one central unit. Each `View*` override builds a page, binds it to a new
 * view model usually keyed by `_centrale.IdCentrale`, and starts pushing it onto the hosting
 * page's navigation stack. These overrides are void and do not await the push. The class holds
 * both the hosting page and the `CentraleViewModel`, while the base class receives only its
 * `Centrale` model. Messages, the missing-internet notice and code prompts are also routed through
 * the page or Acr.UserDialogs for the base class.
 */
using Acr.UserDialogs;
using ModelProject;
using JalleNix;
using GarveLor.Helpers;
using GarveLor.Localization;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Ticket;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Intereventi;
using GarveLor.ViewModels.Ticket;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Expand;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Expand
{
    public class ListExpandViewModel : ListExpandViewModelBase
    {
        private readonly Page _page;
        /// <summary>
        /// This is the source of the ids, address, coordinates and management link that the menu
        /// actions use.
        /// </summary>
        private readonly CentraleViewModel _centrale;

        /// <summary>
        /// `centrale` is dereferenced in the base call, so a null argument throws before the body
        /// runs.
        /// </summary>
        public ListExpandViewModel(Page page, CentraleViewModel centrale)
            : base(centrale.Centrale)
        {
            _page = page;
            _centrale = centrale;
        }

        protected override string ConvertImage(string percorso, string immagine)
        {
            return App.ConvertImage(percorso, immagine);
        }

        public override void ViewInfo()
        {
            // The info page binds directly to the shared `CentraleViewModel` instead of a new view
            // model.
            _page.Navigation.PushAsync(new InfoCentralePage { Title = TextResources.Titolo_Info, BindingContext = _centrale });
        }
        public override void ViewTestPort()
        {
            var page = new InfoTestPortPage() { Title = "Test porta" };
            page.BindingContext = new Tecnico.TestaPerifericaComunicazioneViewModel(page, _centrale.IdCentrale);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewUscite()
        {
            var page = new ListUsciteView() { Title = TextResources.Titolo_Uscite };
            page.BindingContext = new ListUsciteViewModel(_centrale.IdCentrale, page);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewUtenti()
        {
            var page = new ListUtentePage() { Title = TextResources.Titolo_Utenti };
            page.BindingContext = new Centrali.Utenti.ListUtentiViewModel(_centrale.IdCentrale, page);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewTicket()
        {
            var page = new ListTicketPage()
            {
                Title = TextResources.Titolo_Ticket
            };
            // The third argument is whether the central unit has a client id; the last argument is
            // passed as null.
            page.BindingContext = new ListTicketViewModel(page,
                _centrale.IdCentrale,
                _centrale.IdCliente.HasValue,
                null);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewInterventi()
        {
            var page = new ListInterventoPage() { Title = TextResources.Titolo_Interventi };
            page.BindingContext = new ListInterventoViewModel(page, _centrale.IdCentrale);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewTelecamere()
        {
            var page = new ListTelecamerePage() { Title = TextResources.Titolo_Telecamere };
            page.BindingContext = new ListTelecamereViewModel(page, _centrale.IdCentrale);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewCodici()
        {
            // The codes entry reuses `ListUtentePage` but binds it to
            // `ListUtentiComandiViewModel`, whose code prompt masks input.
            var page = new ListUtentePage() { Title = TextResources.Titolo_UtentiComandi };
            page.BindingContext = new ListUtentiComandiViewModel(_centrale.IdCentrale, page);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewContatti()
        {
            var page = new Pages.Centrali.Centrale.ContattiPage
            {
                Title = TextResources.Titolo_Contatti
            };
            // `true` is passed here with the central id; `ClienteViewModel` passes `false` with a
            // client id.
            page.BindingContext = new ListContattiViewModel(_centrale.IdCentrale, true, page);
            _page.Navigation.PushAsync(page);
        }

        public override void ViewScadenze()
        {
            var page = new ListScadenzeCentralePage()
            {
                Title = TextResources.Scadenze_Titolo
            };
            page.BindingContext = new ListScadenzeViewModel(page, _centrale.IdCentrale);
            _page.Navigation.PushAsync(page);
        }

        /// <summary>
        /// This is async void, so the base class cannot await it. The address and name come from
        /// the view model, while the coordinates come from the underlying `Centrale` model.
        /// </summary>
        public override async void ViewNavigatore()
        {
            var address = _centrale.IndirizzoCompleto;
            var nome = _centrale.NomeCentrale;
            var latitudine = _centrale.Centrale.Latitudine;
            var longitudine = _centrale.Centrale.Longitudine;

            if (!await App.NavigaAdIndirizzo(address, nome, latitudine, longitudine))
            {
                // On failure the same fixed Italian alert used by `ClienteViewModel` is shown.
                await _page.DisplayAlert("Errore", "Impossibile aprire il navigatore", TextResources.Ok);
            }
        }

        public override void ViewColleghi()
        {
            var page = new ListColleghiView() { Title = TextResources.Titolo_Colleghi };
            page.BindingContext = new ListColleghiViewModel(page);
            _page.Navigation.PushAsync(page);
        }
        public override void ViewPerifericaComunicazione()
        {
            var page = new ImpostaPerifericaView() { Title = TextResources.Titolo_ImpostaPeriferica };
            // Besides the central id, the model id and the current communication peripheral id are
            // passed on to the settings view model.
            page.BindingContext = new Tecnico.ImpostaPerifericaViewModel(page, _centrale.IdCentrale, _centrale.IdModelloCentrale, _centrale.IdPerifericaComunicazione);
            _page.Navigation.PushAsync(page);
        }
        public override void ViewLinkGestione()
        {
            // Any exception from resolving the platform service or from opening `LinkGestione` is
            // only written to the console, and the user sees no message.
            try
            {
                DependencyService.Get<IOpenAppGeneric>().OpenApp(_centrale.LinkGestione);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// The parameter order here is (messaggio, titolo), the reverse of `DisplayAlert` and of
        /// the `MostraMessaggio` overrides in the other view models.
        /// </summary>
        protected override async void MostraMessaggio(string messaggio, string titolo)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async void ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task<ComandoViewModelBase.RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale,
            string messaggioTitoloMessaggioAttenzione,
            string messaggioOk,
            string messaggioAnnulla)
        {
            // The prompt uses the default input type, so the typed code is visible. `Ok` is false
            // when the dialog is cancelled, and the typed text is returned as `Codice`.
            var risultato = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(messaggioCodiceCentrale, messaggioTitoloMessaggioAttenzione, messaggioOk, messaggioAnnulla);

            return new ComandoViewModelBase.RisultatoRichiesta
            {
                Ok = risultato.Ok,
                Codice = risultato.Text
            };
        }
    }
}
