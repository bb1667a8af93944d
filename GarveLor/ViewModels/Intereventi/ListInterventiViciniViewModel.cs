/*
 * Forms side of the nearby-interventions list: building it starts loading the list, tapping an
 * item opens its detail page with a fresh InterventoViewModel, and messages and the offline notice
 * go to the page.
 */
using System.Threading.Tasks;
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Interventi;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Intereventi
{
    public class ListInterventiViciniViewModel : ListInterventiViciniViewModelBase
    {
        readonly Page _page;

        public ListInterventiViciniViewModel(Page page)
        {
            _page = page;
            // _page is set before LoadInterventi so it is already available if the load calls back
            // into the message or offline hooks.
            LoadInterventi();
        }

        public override async void ExeTap(InterventoEsportato intervento)
        {
            var interventoPage = new InterventoPage(){Title = intervento.Titolo};
            var interventoVM = new InterventoViewModel(intervento, interventoPage);
            interventoPage.BindingContext = interventoVM;
            await _page.Navigation.PushAsync(interventoPage);
        }

        protected override async void MostraMessaggio(string messaggio, string titolo)
        {
            // The base passes message before title; they are swapped here for DisplayAlert. With a
            // null page the ?? falls back to a completed task and nothing is shown.
            await (_page?.DisplayAlert(titolo, messaggio, TextResources.Ok) ?? Task.CompletedTask);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
