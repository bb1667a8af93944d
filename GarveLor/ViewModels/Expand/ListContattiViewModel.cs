/*
 * Binds the shared contacts list view model to a Forms page; its only page-specific hook shows the
 * no-connection notice on that page.
 */
using System;
using System.Threading.Tasks;
using GarveLor.Helpers;
using CyroLio.ViewModelsBase.Contatti;
using CyroLio.ViewModelsBase.Intereventi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.ViewModels.Expand
{
    public class ListContattiViewModel : ListContattiViewModelBase
    {
        readonly Page _page;

        /// <summary>
        /// The id and the central flag go straight to the base class.
        /// </summary>
        public ListContattiViewModel(Guid id, bool centrale, Page page) : base(id, centrale)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
