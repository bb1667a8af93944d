using System.Threading.Tasks;
using CyroLio.ViewModelsBase;
using GarveLor.Localization;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Interventi;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Intereventi;
using ModelProject;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Tecnico
{
    public class ScansioneQrCodeViewModel : ScansioneQrCodeViewModelBase
    {
        private readonly Page _page;

        public ScansioneQrCodeViewModel(Page page)
        {
            _page = page;
        }

        /// <summary>
        /// Opens the panel as the panel list does: a modal NoTabPage on iOS, a push elsewhere.
        /// </summary>
        protected override async Task NavigaACentrale(CentraleEsportata centrale)
        {
            Page page = null;
            CentraleViewModel vm = null;

            if (Device.RuntimePlatform == Device.iOS)
            {
                var pagina = new CentralePage(centrale.IdCliente.HasValue)
                {
                    Title = centrale.ToString()
                };
                page = new NoTabPage(pagina);
                vm = new CentraleViewModel(centrale, pagina);
                // Wrapper and inner page share one view model, so bindings on either reach the
                // same state.
                page.BindingContext = pagina.BindingContext = vm;
                await _page.Navigation.PushModalAsync(page, false);
            }
            else
            {
                page = new CentralePage(centrale.IdCliente.HasValue)
                {
                    Title = centrale.ToString()
                };
                // Here the view model gets the pushed page itself; on iOS it gets the inner page,
                // not the NoTabPage wrapper.
                vm = new CentraleViewModel(centrale, page);
                page.BindingContext = vm;
                await _page.Navigation.PushAsync(page, true);
            }
        }

        /// <summary>
        /// The push is not awaited: the base regains control before it ends, and a failed push is
        /// not observed here.
        /// </summary>
        protected override void NavigaAdIntervento(InterventoEsportato intervento)
        {
            var interventoPage = new InterventoPage() { Title = intervento.Titolo };
            var interventoVM = new InterventoViewModel(intervento, interventoPage);
            interventoPage.BindingContext = interventoVM;
            _page.Navigation.PushAsync(interventoPage);
        }

        protected override async Task MostraMessaggio(string titolo, string testo)
        {
            await _page.DisplayAlert(titolo, testo, TextResources.Ok);
        }
    }
}
