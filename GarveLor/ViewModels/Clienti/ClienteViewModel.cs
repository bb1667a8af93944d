/*
 * A client detail view model that opens an external navigator to the client's location and opens
 * the client's contacts page, using the given page for alerts and navigation.
 */
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Clienti;
using GarveLor.ViewModels.Expand;
using CyroLio.ViewModelsBase.Clienti;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Clienti
{
    public class ClienteViewModel : ClienteViewModelBase
    {
        private readonly Page _page;

        public ClienteViewModel(ClienteEsportato cliente, Page page)
            : base(cliente)
        {
            _page = page;
        }

        protected override async Task ExeApriNavigatore()
        {
            // `NavigaAdIndirizzo` reports failure by returning false, and in that case a fixed
            // Italian alert is shown.
            if (!await App.NavigaAdIndirizzo(Indirizzo, NomeCliente,
                    Latitudine, Longitudine))
            {
                await _page.DisplayAlert("Errore", "Impossibile aprire il navigatore", TextResources.Ok);
            }
        }

        public override void ViewContatti()
        {
            var page = new ContattiPage
            {
                Title = TextResources.Titolo_Contatti
            };
            // The contacts view model is keyed by the client `Id` with `false`, whereas the
            // central-unit menu passes `true` with a central id. The push is started without being
            // awaited.
            page.BindingContext = new ListContattiViewModel(Id, false, page);
            _page.Navigation.PushAsync(page);
        }
    }
}
