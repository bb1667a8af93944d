/*
 * Adapts the inherited command-list logic to Xamarin.Forms by supplying its dialogs and parser.
 * The page given at construction is shared by the parser, the alerts and the no-internet notice,
 * while the code prompt goes through UserDialogs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GarveLor.Localization;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali.Comandi
{
    public class ListComandiViewModel : ListComandiViewModelBase
    {
        private readonly Page _page;

        public ListComandiViewModel(Guid idCentrale, Page page) : base (idCentrale)
        {
            _page = page;
        }

        protected override async Task<ComandoViewModelBase.RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale,
            string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla)
        {
            // Password input masks the typed code, the placeholder is empty, and the base receives
            // the result's Ok flag and text unchanged.
            var risultato = await UserDialogs.Instance.PromptAsync(messaggioCodiceCentrale,
                messaggioTitoloMessaggioAttenzione, messaggioOk, messaggioAnnulla, "", InputType.Password);

            return new ComandoViewModelBase.RisultatoRichiesta()
            {
                Ok = risultato.Ok,
                Codice = risultato.Text
            };
        }


        protected override ParserComandiBase GetParserComandi()
        {
            // A new parser is built on each call, bound to the same page.
            return new Helpers.ParserComandi(_page);
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo,messaggio,TextResources.Ok);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        public override void ExeTap(ComandoViewModelBase comando)
        {
            // The command is passed as the parameter of its own Tap command.
            comando.Tap.Execute(comando);
        }
    }
}
