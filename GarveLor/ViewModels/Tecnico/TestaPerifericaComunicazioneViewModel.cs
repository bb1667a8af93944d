using System;
using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Tecnico;
using GarveLor.Localization;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Tecnico
{
    public class TestaPerifericaComunicazioneViewModel : TestaPerifericaComunicazioneViewModelBase
    {
        private readonly Page _page;

        public TestaPerifericaComunicazioneViewModel(Page page, Guid idCentrale) : base(idCentrale)
        {
            _page = page;
        }

        /// <summary>
        /// The pop is started but not awaited, so the base carries on before the page has left;
        /// NavigaIndietro awaits the same pop.
        /// </summary>
        protected override void GoBack()
        {
            _page.Navigation.PopAsync();
        }

        protected override async Task NavigaIndietro()
        {
            await _page.Navigation.PopAsync();
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }
    }
}
