using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Centrali.Colleghi;
using GarveLor.Pages.Expand;
using GarveLor.ViewModels.Expand;
using Xamarin.Forms;

// In the namespace of its list page, which the root menu and the panel's expand menu also import.
namespace GarveLor.Pages.Centrali.Centrale
{
    public class ListColleghiViewModel : ListColleghiViewModelBase
    {
        private readonly Page _page;

        public ListColleghiViewModel(Page page)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        /// <summary>
        /// Opens the colleague's calendar on a single day, as a notification does.
        /// </summary>
        protected override async Task NavigaPaginaCollega(CollegaViewModel collega, string titolo)
        {
            var view = new CollegaPage() { Title = titolo };
            var vm = new CollegaPageViewModel(collega, view);
            view.BindingContext = vm;
            view.SetDayCount(1);
            await _page.Navigation.PushAsync(view);
        }
    }
}
