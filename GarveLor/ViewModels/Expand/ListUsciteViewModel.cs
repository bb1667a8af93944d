/*
 * Turns each output of a central unit into a parent command view model with one child per command.
 * It pushes a command list page bound to that parent when the output is opened.
 */
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.ViewModels.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Expand;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Expand
{
    public class ListUsciteViewModel : ListUsciteViewModelBase
    {
        private readonly Page _page;

        public ListUsciteViewModel(Guid idCentrale, Page page)
            : base(idCentrale)
        {
            _page = page;
        }

        protected override ComandoViewModelBase CreaComandoViewModel(UscitaEsportata uscita)
        {
            // Only the parent gets `Page`, so alerts or pushes needing a page must go through it.
            // For example, an output with three `Comandi` yields one parent holding three
            // children, each built with that output.
            var comando = new ComandoViewModel(_idCentrale) { Nome = uscita.ToString(), Page = _page };

            foreach (var c in uscita.Comandi)
            {
                var nuovoComando = new ComandoViewModel(_idCentrale, c, uscita);
                comando.Comandi.Add(nuovoComando);
            }

            return comando;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task VaiAPaginaComando(ComandoViewModelBase comando)
        {
            var page = new ListComandiPage()
            {
                Title = comando.Nome
            };
            
            // The cast requires `comando` to have come from `CreaComandoViewModel`; any other
            // `ComandoViewModelBase` subtype would throw `InvalidCastException`.
            var bindingContext = (ComandoViewModel)comando;
            page.BindingContext = bindingContext;
            await _page.Navigation.PushAsync(page);
        }
    }
}
