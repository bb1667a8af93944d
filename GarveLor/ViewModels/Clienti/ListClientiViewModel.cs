/*
 * A client list view model whose only platform work is the missing-internet notice and opening a
 * client's page. It opens that page only for users flagged as operators, and picks the
 * presentation by platform.
 */
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Clienti;
using CyroLio;
using CyroLio.ViewModelsBase.Clienti;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Clienti
{
    public class ListClientiViewModel : ListClientiViewModelBase
    {
        private readonly Page _page;

        public ListClientiViewModel(Page page)
            : base(false)
        {
            _page = page;
        }

        public override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task NavigaPaginaCliente(ClienteEsportato cliente, string titolo)
        {
            Page page = null;
            ClienteViewModel viewModel = null;

            // For non-operator users, selecting a client does nothing.
            if (!CostantiApp.Utente.IsOperatore)
            {
                return;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                var clientePage = new ClientePage { Title = titolo };
                page = new NoTabPage(clientePage);
                viewModel = new ClienteViewModel(cliente, clientePage);
                page.BindingContext = clientePage.BindingContext = viewModel;
                await _page.Navigation.PushModalAsync(page, false);
            }
            else
            {
                page = new ClientePage { Title = titolo };
                viewModel = new ClienteViewModel(cliente, page);
                page.BindingContext = viewModel;
                await _page.Navigation.PushAsync(page, true);
            }
        }
    }
}
