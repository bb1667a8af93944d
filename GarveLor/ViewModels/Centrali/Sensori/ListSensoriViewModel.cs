/*
 * Forms side of the sensor list, built either from one sensor group or from a whole panel id. When
 * asked for a sensor's command view model, it builds a parent named after the sensor that holds
 * the host page, with one child per sensor command. VaiAPaginaComando then binds such a view model
 * to a ListComandiPage pushed on the host page.
 */
using GarveLor.ViewModels.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Sensori;
using System;
using Xamarin.Forms;
using ModelProject;
using System.Threading.Tasks;

namespace GarveLor.ViewModels.Centrali.Sensori
{
    public class ListSensoriViewModel : ListSensoriViewModelBase
    {
        private readonly Page _page;

        public ListSensoriViewModel(GruppoSensoriEsportato gruppo, Page page) : base(gruppo)
        {
            _page = page;
        }
        public ListSensoriViewModel(Guid idCentrale, Page page) : base(idCentrale)
        {
            _page = page;
        }

        protected override ComandoViewModelBase CreaComandoViewModel(SensoreEsportato sensore)
        {
            var vm = new ComandoViewModel(_idCentrale)
            {
                Nome = sensore.ToString(),
                Page = _page
            };

            // sensore.Comandi is iterated without a null check, so the sensor must carry a command
            // collection; an empty one yields a parent with no children.
            foreach(var c in sensore.Comandi)
            {
                var v = new ComandoViewModel(_idCentrale, c, sensore);
                vm.Comandi.Add(v);
            }

            return vm;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task VaiAPaginaComando(ComandoViewModelBase comando)
        {
            var pagina = new Pages.Centrali.Centrale.ListComandiPage()
            {
                Title = comando.Nome
            };
            // The cast matches the type that CreaComandoViewModel returns.
            var vm = (ComandoViewModel)comando;
            pagina.BindingContext = vm;
            await _page.Navigation.PushAsync(pagina);
        }
    }
}
