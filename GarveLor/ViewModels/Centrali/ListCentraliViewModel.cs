/*
 * Forms side of the panel list. It handles opening a panel, adding a new one, and showing the
 * no-connection and invalid-contract alerts on the host page. Opening a panel first blocks
 * non-operator users when the contract is not valid. It then builds a CentralePage bound to a new
 * CentraleViewModel, shown modally inside a NoTabPage on iOS and pushed as a normal page on other
 * platforms.
 */
using System;
using CyroLio.ViewModelsBase.Centrali;
using Xamarin.Forms;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using System.Threading.Tasks;
using GarveLor.ViewModels.Centrali;
using ModelProject;
using CyroLio;
using GarveLor.Localization;

namespace GarveLor.ViewModels.Centrali
{
    public class ListCentraliViewModel : ListCentraliViewModelBase
    {
        private readonly Page _page;

        public ListCentraliViewModel(Page page, Guid? idCliente = null) : base(false, idCliente)
        {
            _page = page;
        }

        public override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task NavigaPaginaCentrale(ModelProject.CentraleEsportata centrale, string titolo)
        {
            Page page = null;
            CentraleViewModel vm = null; 

            // Operators skip the contract check; for other users an invalid contract shows the
            // alert and stops navigation.
            if(!CostantiApp.Utente.IsOperatore && centrale.ContrattoNonValido)
            {
                ShowContrattoNonAttivo();
                return;
            }
            // On iOS the panel page is wrapped in a NoTabPage and shown modally without animation.
            // The wrapper and the inner page share one view model, which holds the inner page as
            // its host so its own pushes go through that page.
            if(Device.RuntimePlatform == "iOS")
            {
                // Whether the panel has a client is passed to the page constructor.
                var pagina = new CentralePage(centrale.IdCliente.HasValue)
                {
                    Title = titolo
                };
                page = new NoTabPage(pagina);
                vm = new CentraleViewModel(centrale, pagina);
                page.BindingContext = pagina.BindingContext = vm;


                
                await _page.Navigation.PushModalAsync(page, false);
            }
            else
            {
                page = new CentralePage(centrale.IdCliente.HasValue)
                {
                    Title = titolo
                };
                // Off iOS, the pushed page is itself the view model's host, and the push is
                // animated.
                vm = new CentraleViewModel(centrale, page);
                page.BindingContext = vm;

                await _page.Navigation.PushAsync(page, true);
            }
        }

        protected override void ExeAggiungiCentrale()
        {
            var paginaAggiungiCentrale = new Pages.Tecnico.AggiungiCentralePage
            {
                Title = TextResources.NuovaCentrale
            };

            var viewModelAggiungiCentrale = new ViewModels.Tecnico.AggiungiCentraleViewModel(paginaAggiungiCentrale);

            paginaAggiungiCentrale.BindingContext = viewModelAggiungiCentrale;

            _page.Navigation.PushAsync(paginaAggiungiCentrale);
        }


        protected override void ShowContrattoNonAttivo()
        {
            var messaggio = "L'impianto non possiede un contratto valido, contattare il gestore";
            var titolo = "Errore";
            // The alert is not awaited, so the method returns at once.
            _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }
    }
}
