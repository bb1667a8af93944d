/*
 * Supplies the Xamarin.Forms side of a command view model: confirmations, alerts, credential
 * prompts, image paths and navigation to a command list. The constructors only forward to the base
 * class the panel id and, optionally, a command together with the sensor, output or sensor group
 * it acts on. Page is a settable property rather than a constructor argument, so callers must
 * assign it before any dialog or navigation method runs. The list view models in this program set
 * it on the parent entries they build.
 */
using ModelProject;
using ModelProject.Bidirezionalita;
using GarveLor.Pages.Centrali.Centrale;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Centrali.Comandi
{
    public class ComandoViewModel : ComandoViewModelBase
    {
        public Page Page { get; set; }

        public ComandoViewModel(Guid idCentrale) : base(idCentrale)
        {
        }

        public ComandoViewModel(Guid idCentrale, Comando comando, SensoreEsportato sensore) : base(idCentrale, comando, sensore)
        {
        }
        public ComandoViewModel(Guid idCentrale, Comando comando, UscitaEsportata uscita) : base(idCentrale, comando, uscita)
        {
        }
        public ComandoViewModel(Guid idCentrale, Comando comando, GruppoSensoriEsportato gruppo) : base(idCentrale, comando, gruppo)
        {
        }

        protected override async Task<bool> ChiediConferma(string messaggio, string titolo)
        {
            // Returns true when the user taps the Si button and false when they tap No.
            return await Page.DisplayAlert(titolo, messaggio, Localization.TextResources.Si, Localization.TextResources.No);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(Page);
        }

        protected override async Task VaiAPaginaComando(ComandoViewModelBase comando)
        {
            var pagina = new ListComandiPage()
            {
                Title = comando.Nome
            };
            // The cast requires the base to pass a ComandoViewModel; any other
            // ComandoViewModelBase subtype throws InvalidCastException here.
            var vm = (ComandoViewModel)comando;
            pagina.BindingContext = vm;
            await Page.Navigation.PushAsync(pagina);
        }

        protected override async Task MostraMessaggio(string titolo, string testo)
        {
            await Page.DisplayAlert(titolo, testo, Localization.TextResources.Ok);
        }


        /// <summary>
        /// Asks for the username first and then for the code. If the first prompt is cancelled, it
        /// returns at once with Ok false and leaves Codice and Username unset.
        /// </summary>
        protected override async Task<RisultatoRichiesta> MostraMessaggioDueRisposte(string messaggioCodiceCentrale, string messaggioUsernameCentrale, string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla)
        {
            var resultUsername = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(messaggioUsernameCentrale, messaggioTitoloMessaggioAttenzione, messaggioOk, messaggioAnnulla, "");

            if (!resultUsername.Ok)
            {
                return new RisultatoRichiesta()
                {
                    Ok = resultUsername.Ok
                };
            }

            // The code prompt uses InputType.Password, so the typed code is masked. Its Ok decides
            // the overall result, and the username from the first prompt is returned alongside it.
            var resultCodice = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(messaggioCodiceCentrale, messaggioTitoloMessaggioAttenzione, messaggioOk, messaggioAnnulla, "", Acr.UserDialogs.InputType.Password);

            return new RisultatoRichiesta()
            {
                Ok = resultCodice.Ok,
                Codice = resultCodice.Text,
                Username = resultUsername.Text,
            };
        }

        /// <summary>
        /// A single masked prompt for the code alone; Username stays unset in the result.
        /// </summary>
        protected override async Task<RisultatoRichiesta> MostraMessaggioRisposta(string messaggioCodiceCentrale, string messaggioTitoloMessaggioAttenzione, string messaggioOk, string messaggioAnnulla)
        {
            var resultCodice = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(messaggioCodiceCentrale, messaggioTitoloMessaggioAttenzione, messaggioOk, messaggioAnnulla, "", Acr.UserDialogs.InputType.Password);

            return new RisultatoRichiesta()
            {
                Ok = resultCodice.Ok,
                Codice = resultCodice.Text
            };
        }

        protected override string GetImmagine(string nomeImmagine, string cartella)
        {
            // Arguments go to App.ConvertImage in folder-then-name order, the reverse of this
            // method's parameter order.
            return App.ConvertImage(cartella, nomeImmagine);
        }
    }
}
