/*
 * Lists a panel's sensor groups and, on tap, opens a command list for the tapped group. The tap
 * builds a parent ComandoViewModel named after the group, fills it with one child per group
 * command, and binds it to a new ListComandiPage pushed on the host page.
 */
using System;
using CyroLio.ViewModelsBase.Centrali.Gruppi;
using System.Threading.Tasks;
using System.Linq;
using GarveLor.ViewModels.Centrali.Comandi;
using GarveLor.Pages.Centrali.Centrale;
using Xamarin.Forms;
using ModelProject;


namespace GarveLor.ViewModels.Centrali.Gruppi
{
    public class ListGruppiViewModel : ListGruppiViewModelBase
    {
        private readonly Page _page;

        public ListGruppiViewModel(Guid idCentrale, Page page) : base(idCentrale)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        public override async void ExeTap(ModelProject.GruppoSensoriEsportato gruppo)
        {
            // Groups with a null or empty command list are ignored, so tapping them does nothing.
            if(gruppo.Comandi == null || !gruppo.Comandi.Any())
            {
                return;
            }

            // The parent receives the host page so its dialogs and navigation have a target.
            var vm = new ComandoViewModel(_idCentrale)
            {
                Nome = gruppo.ToString(),
                Page = _page
            };

            foreach(var c in gruppo.Comandi)
            {
                // Each child keeps the group as the target of its command.
                var v = new ComandoViewModel(_idCentrale, c, gruppo);
                vm.Comandi.Add(v);
            }

            var pagina = new ListComandiPage()
            {
                Title = vm.Nome
            };

            pagina.BindingContext = vm;

            await _page.Navigation.PushAsync(pagina);
        }


    }
}
