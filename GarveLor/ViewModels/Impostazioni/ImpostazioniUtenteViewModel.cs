using System;
using System.Threading.Tasks;
using CyroLio.ViewModelsBase;
using GarveLor.Localization;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Impostazioni
{
    public class ImpostazioniUtenteViewModel : ImpostazioniUtenteViewModelBase
    {
        private readonly Page _page;

        public ImpostazioniUtenteViewModel(Page page)
        {
            _page = page;
        }

        /// <summary>
        /// The base's messages show as a plain alert on this page, with only an Ok button.
        /// </summary>
        protected override async Task MostraMessaggio(String titolo, String testo)
        {
            await _page.DisplayAlert(titolo, testo, TextResources.Ok);
        }
    }
}
