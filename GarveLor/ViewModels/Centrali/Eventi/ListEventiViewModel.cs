/*
 * Forms side of the event history list for one panel. It supplies the collection, scrolls the
 * ListView named "Lista" to the first event, and opens an event page when an item is tapped. The
 * ticket permission given at construction is passed on to the event pages it opens.
 */
using ModelProject;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Evento;
using GarveLor.Pages.Root;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali.Eventi;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali.Eventi
{
    public class ListEventiViewModel : ListEventiViewModelBase
    {
        private readonly Page _page;

        public ListEventiViewModel(Guid idCentrale, bool puoAprireTicket, Page page) : base(idCentrale, puoAprireTicket)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }


        protected override ObservableCollection<StoricoEventoEsportato> GeneraObservableCollection()
        {
            return new ObservableCollection<ModelProject.StoricoEventoEsportato>();
        }

        protected override void ScrollAlPrimoEvento()
        {
            // Skipped when there are no events, since First() would throw on an empty sequence.
            if (Eventi != null && Eventi.Any())
            {
                try
                {
                    // When the host is a PSSNavigationPage, the list lives in its Root page, so
                    // the lookup goes through Root; otherwise the host page itself is searched.
                    var navigationPage = _page as PSSNavigationPage;
                    var lista = navigationPage != null
                        ? navigationPage.Root.FindByName<ListView>("Lista")
                        : _page.FindByName<ListView>("Lista");
                    lista.ScrollTo(Eventi.First(), ScrollToPosition.Start, true);
                }
                catch (Exception e)
                {
                    // Lookup or scroll failures, including a missing "Lista" element leaving lista
                    // null, are only logged.
                    DebugHelper.WriteLine(e);
                }
            }
        }

        public override async void ExeTap(StoricoEventoEsportato storico)
        {
            // The event page allows tickets only when this list allows them and the event has a
            // client id.
            var pagina = new EventoPage(PuoAprireTicket && storico.IdCliente.HasValue)
            {
                Title = storico.NomeEvento
            };
            pagina.BindingContext = new EventoViewModel(storico, pagina);
            await _page.Navigation.PushAsync(pagina, true);
        }
    }
}
