using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Intereventi;
using ModelProject;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Intereventi
{
    public class AggiornamentiInterventoViewModel : AggiornamentiInterventoViewModelBase
    {
        private readonly Page _page;

        /// <summary>
        /// The intervento goes to the base; only the page is kept here, for alerts.
        /// </summary>
        public AggiornamentiInterventoViewModel(Page page, InterventoEsportato intervento) : base(intervento)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
