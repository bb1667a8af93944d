using System.Threading.Tasks;
using CyroLio.ViewModelsBase.Permessi;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Permessi
{
    public class CalendarioPermessiViewModel : CalendarioPermessiViewModelBase
    {
        private readonly Page _page;

        public CalendarioPermessiViewModel(Page page)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        /// <summary>
        /// Called by the base constructor for the label colours, before _page is set.
        /// </summary>
        protected override object ConvertHexToColor(string hex)
        {
            return Color.FromHex(hex);
        }
    }
}
