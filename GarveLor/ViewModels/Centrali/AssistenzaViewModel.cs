/*
 * A view model for the support screen of a central unit, identified by an id and an optional
 * history id. It supplies the base class with alerts, a missing-internet notice and navigation.
 * The add-attachment page receives this view model's `Allegati` collection. The attachment list
 * page binds to this same instance, so both pages work on shared state.
 */
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Centrali.Centrale;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali
{
    public class AssistenzaViewModel : AssistenzaViewModelBase
    {
        private readonly Page _page;
        /// <summary>
        /// This is filled lazily on the first `NavigaIndietro` and reused on later calls.
        /// </summary>
        private INavigation _navigazione;

        public AssistenzaViewModel(Guid idCentrale, Page page, Guid? idStorico = null) : base(idCentrale, idStorico)
        {
            _page = page;
        }

        public string IconInvia
        {
            get { return App.ConvertImage("Action", "action_invia"); }
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task MostraMessaggio(string titolo, string testo)
        {
            await _page.DisplayAlert(titolo, testo, TextResources.Ok);
        }

        protected override async Task NavigaIndietro()
        {
            // Kept from the first step back: a page once popped no longer reaches the stack.
            _navigazione = _navigazione ?? ((Page)_page.Parent).Navigation;
            await _navigazione.PopAsync();
        }

        protected override async Task NavigaAggiungiAllegato()
        {
            // Passing `_page` means the add-attachment view model's `Indietro` pops from this
            // page's navigation stack.
            var viewModel = new AssistenzaAggiungiAllegatoViewModel(_page, Allegati);
            var page = new AssistenzaCentraleAggiungiAllegatoPage
            {
                Title = TextResources.Assistenza_TitoloAggiungiAllegato,
                BindingContext = viewModel,
            };
            await _page.Navigation.PushAsync(page);
        }

        protected override async Task NavigaAllegati()
        {
            // The list page binds to this view model itself rather than to a new one.
            var page = new AssistenzaCentraleAllegatiPage
            {
                Title = TextResources.Assistenza_TitoloAllegati,
                BindingContext = this
            };

            await _page.Navigation.PushAsync(page);
        }
    }
}
