/*
 * Adapts the shared control-panel view model to Xamarin.Forms by sending its user-facing actions
 * through the page it was built with: alerts, the no-connection notice and page pushes all use
 * that page and its Navigation stack. The constructor wires the assistance command. The overrides
 * supply the platform side of messages, creating a new intervention and opening the external
 * navigator.
 */
using System;
using CyroLio.ViewModelsBase.Centrali;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;
using GarveLor.Pages.Interventi;
using GarveLor.ViewModels.Intereventi;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Centrali;
using GarveLor.Localization;

namespace GarveLor.ViewModels.Centrali
{
    public class CentraleViewModel : CentraleViewModelBase
    {
        /// <summary>
        /// Host page used as the target for alerts and as the anchor for every page this view model
        /// pushes.
        /// </summary>
        private readonly Page _page;

        public CentraleViewModel(ModelProject.CentraleEsportata centrale, Page page) : base(centrale)
        {
            _page = page;

            ShowAssistenza = new RelayCommand(ExeShowAssistenza);
        }

        private void ExeShowAssistenza()
        {
            // The title joins IdNumerico and the panel name with a bullet, e.g. id 12 and name
            // "Casa" give "12 • Casa".
            var pagina = new AssistenzaCentralePage()
            {
                Title = $"{IdNumerico} • {Centrale.NomeCentrale}"
            };
            pagina.BindingContext = new AssistenzaViewModel(Centrale.IdCentrale, pagina);
            _page.Navigation.PushAsync(pagina);
        }

        /// <summary>
        /// The override returns void, so the alert is fire-and-forget and the caller carries on
        /// before the user closes it.
        /// </summary>
        protected override async void MostraMessaggio(string messaggio, string titolo)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async void ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task NavigaACreazioneIntervento()
        {
            var pagina = new NuovoInterventoPage()
            {
                Title = TextResources.Interventi_NuovoIntervento
            };
            // IdCliente.Value throws InvalidOperationException when IdCliente is null, so this
            // path requires the panel to have a client.
            var vm = new NuovoInterventoViewModel(pagina, IdCliente.Value, IdCentrale);
            pagina.BindingContext = vm;

            await _page.Navigation.PushAsync(pagina);
        }

        protected override async void ExeApriNavigatore()
        {
            // NavigaAdIndirizzo reports whether the navigator opened; the error alert appears only
            // when it returns false.
            var apertoCorrettamente = await App.NavigaAdIndirizzo(IndirizzoCompleto, NomeCentrale, Latitudine, Longitudine);

            if (!apertoCorrettamente)
            {
                await _page.DisplayAlert("Errore", "Impossibile aprire il navigatore", TextResources.Ok);
            }
        }

        public override string Note
        {
            get
            {
                // Windows line endings become single \n breaks, so "a\r\nb" yields "a\nb"; null or
                // empty notes give an empty string, so bindings never receive null.
                if (!string.IsNullOrEmpty(Centrale.Note))
                {
                    return Centrale.Note.Replace("\r\n", "\n");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }
}
