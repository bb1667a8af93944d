/*
 * Connects the shared intervention view model to Forms navigation: each hook the base class calls
 * either opens a page, shows a dialog, or hands off to App. Dialogs and pushes all go through the
 * page given to the constructor. The suspend, download, technicians pages bind to this same
 * instance, so they read and change its state directly. The article, updates, central, client and
 * end pages get a view model of their own. On iOS the central and client pages are wrapped in
 * NoTabPage and shown modally without animation; on other platforms they are pushed on the stack.
 */
using System;
using System.Threading.Tasks;
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Clienti;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Clienti;
using CyroLio;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Centrali;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Intereventi
{
    public class InterventoViewModel : InterventoViewModelBase
    {
        readonly Page _page;
        /// <summary>
        /// Kept because the updates page needs the exported intervention itself rather than this
        /// wrapper.
        /// </summary>
        readonly InterventoEsportato _intervento;

        public InterventoViewModel(InterventoEsportato intervento, Page page) : base(intervento)
        {
            _page = page;
            _intervento = intervento;
        }

        public override void GoBack()
        {
            _page.Navigation.PopAsync();
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async Task<bool> NavigaAdIndirizzo()
        {
            // Passes the address, name and coordinates from the base properties and returns
            // whatever App.NavigaAdIndirizzo reports.
            return await App.NavigaAdIndirizzo(Indirizzo, Nome, Latitudine, Longitudine);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        public override void IniziaRelazioneIntervento()
        {
            // The report starts at article selection; the new view model gets this instance so the
            // report is built on the same intervention.
            var scegliArticoliView = new ScegliArticoliView(){Title = TextResources.Relazione_TitoloArticoli};
            var scegliArticoliVM = new ScegliArticoliViewModel(scegliArticoliView, this);
            scegliArticoliView.BindingContext = scegliArticoliVM;
            _page.Navigation.PushAsync(scegliArticoliView);
        }

        protected override async void ExeVaiCentrale()
        {
            Page page;
            CentraleViewModel viewModel;
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The flag tells CentralePage whether the central has a client id. The wrapper and
                // the inner page share one view model, so bindings on either of them resolve
                // against it.
                var centralePage = new CentralePage(Centrale.IdCliente != null) {Title = Centrale.ToString()};
                page = new NoTabPage(centralePage);
                viewModel = new CentraleViewModel(Centrale, centralePage);
                page.BindingContext = centralePage.BindingContext = viewModel;
                await _page.Navigation.PushModalAsync(page, false);
            }
            else
            {
                // The pushed page itself is given to the view model, so its dialogs and navigation
                // act on that page.
                page = new CentralePage(Centrale.IdCliente != null) {Title = Centrale.ToString()};
                viewModel = new CentraleViewModel(Centrale, page);
                page.BindingContext = viewModel;
                await _page.Navigation.PushAsync(page);
            }
        }

        protected override async Task ExeVaiCliente(ClienteEsportato cliente)
        {
            Page page = null;
            ClienteViewModel viewModel = null;
            // A client numbered 12 named Alfa gives the title "12 • Alfa".
            var title = string.Format("{0} • {1}", cliente.Numero, cliente.Nome);
            if (Device.RuntimePlatform == Device.iOS)
            {
                var clientePage = new ClientePage() {Title = title};
                page = new NoTabPage(clientePage);
                viewModel = new ClienteViewModel(cliente, clientePage);
                page.BindingContext = clientePage.BindingContext = viewModel;
                await _page.Navigation.PushModalAsync(page, false);
            }
            else
            {
                page = new ClientePage() {Title = title};
                viewModel = new ClienteViewModel(cliente, page);
                page.BindingContext = viewModel;
                await _page.Navigation.PushAsync(page);
            }
        }

        protected override async Task<bool> ChiediConferma(string titolo, string messaggio)
        {
            return await _page.DisplayAlert(titolo, messaggio, TextResources.Si, TextResources.No);
        }

        protected override async Task<bool> ChiediScelta(string titolo, string messaggio, string conferma, string rifiuto)
        {
            // Unlike ChiediConferma, the button texts come from the caller.
            return await _page.DisplayAlert(titolo, messaggio, conferma, rifiuto);
        }

        public override void ApriPaginaSospensione()
        {
            // The boolean passed to SospendiView and the title are the only differences from
            // ApriPaginaScaricaIntervento; both pages bind to this instance.
            var sospendiView = new SospendiView(false){Title = TextResources.StringRelazione_TitoloSospendi, BindingContext = this};
            _page.Navigation.PushAsync(sospendiView);
        }

        public override void ApriPaginaScaricaIntervento()
        {
            var sospendiView = new SospendiView(true){Title = TextResources.StringRelazione_ScaricaIntervento, BindingContext = this};
            _page.Navigation.PushAsync(sospendiView);
        }

        protected override void ApriPaginaAggiornamenti()
        {
            // The updates page takes the intervention title.
            var aggiornamentiIntervento = new AggiornamentiInterventoPage() { Title = Titolo };
            var aggiornamentiVM = new AggiornamentiInterventoViewModel(aggiornamentiIntervento, _intervento);
            aggiornamentiIntervento.BindingContext = aggiornamentiVM;
            _page.Navigation.PushAsync(aggiornamentiIntervento);
        }

        protected override void ExeApriTecniciIntervento()
        {
            var pagina = new TecniciInterventoPage() {Title = TextResources.Intervento_TitoloTecniciIntervento, BindingContext = this};            
            _page.Navigation.PushAsync(pagina);
        }

        protected override void ExeFineOperatoreIntervento()
        {
            // Nothing opens when OperatoreIntervento is null, since the end page view model is
            // built from it.
            if(OperatoreIntervento == null) return;
            var fineIntervento = new FinePartecipanteInterventoPage() { Title = CostantiApp.ResourceManager.GetString("Intervento_ConcludiIntervento") };
            var fineVM = new FinePartecipanteInterventoViewModel(Id, OperatoreIntervento, fineIntervento);
            fineIntervento.BindingContext = fineVM;
            // Disappearing fires each time the page leaves the screen, including when another page
            // is pushed over it, so the intervention details are reloaded after any exit.
            fineIntervento.Disappearing += (s,e) => AggiornaInformazioniIntervento();
            _page.Navigation.PushAsync(fineIntervento);
        }
    }
}
