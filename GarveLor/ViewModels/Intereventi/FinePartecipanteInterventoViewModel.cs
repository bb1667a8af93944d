/*
 * Lets the shared end-of-participation view model talk to the user through a Forms page: it pops
 * that page to go back, asks yes/no questions, shows messages and shows the no-connection notice.
 */
using System;
using System.Threading.Tasks;
using GarveLor.Localization;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;
using ModelProject;
using GarveLor.Pages.Interventi;

namespace GarveLor.ViewModels.Intereventi
{
    public class FinePartecipanteInterventoViewModel : FinePartecipanteInterventoViewModelBase
    {
        readonly Page _page;

        /// <summary>
        /// The intervention id and the operator entry go to the base class.
        /// </summary>
        public FinePartecipanteInterventoViewModel(Guid idIntervento, OperatoreInterventoEsportato operatoreIntervento, Page page) : base(idIntervento, operatoreIntervento)
        {
            _page = page;
        }


        public override void GoBack()
        {
            _page.Navigation.PopAsync();
        }

        protected override async Task<bool> ChiediConferma(string titolo, string messaggio)
        {
            // DisplayAlert returns true when Si is tapped and false when No is tapped.
            return await _page.DisplayAlert(titolo, messaggio, TextResources.Si, TextResources.No);
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
