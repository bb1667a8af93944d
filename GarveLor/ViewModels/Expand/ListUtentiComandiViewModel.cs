/*
 * Gives the base user-command list for a central unit its dialogs: a masked prompt for a code,
 * alerts on the page, and the missing-internet notice.
 */
using Acr.UserDialogs;
using GarveLor.Localization;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Expand;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Expand
{
    public class ListUtentiComandiViewModel : ListUtentiComandiViewModelBase
    {
        private readonly Page _page;

        public ListUtentiComandiViewModel(Guid idCentrale, Page page) :
            base(idCentrale)
        {
            _page = page;
        }

        protected override async Task<ComandoViewModelBase.RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale,
            string messaggioTitoloMessaggioAttenzione,
            string messaggioOk,
            string messaggioAnnulla)
        {
            // The password input type hides the typed code. `Ok` is false on cancel, and whatever
            // text was entered comes back as `Codice`.
            var risultato = await UserDialogs.Instance.PromptAsync(messaggioCodiceCentrale, messaggioTitoloMessaggioAttenzione, messaggioOk, messaggioAnnulla, inputType: InputType.Password);

            return new ComandoViewModelBase.RisultatoRichiesta
            {
                Ok = risultato.Ok,
                Codice = risultato.Text
            };
        }

        /// <summary>
        /// Unlike `ListExpandViewModel`, this override takes the title first, matching the order of
        /// `DisplayAlert`.
        /// </summary>
        protected async override Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected async override Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
