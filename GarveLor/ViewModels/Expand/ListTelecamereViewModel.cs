/*
 * Binds the base list for one central unit id to a page and supplies the missing-internet notice,
 * shown on that page.
 */
using GarveLor.Localization;
using CyroLio.ViewModelsBase.Centrali.Expand;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Expand
{
    public class ListTelecamereViewModel : ListTelecamereVIewModelBase
    {

        private readonly Page _page;

        public ListTelecamereViewModel(Page page, Guid idCentrale) : base(idCentrale)
        {
            _page = page;
        }

        /// <summary>
        /// This is the only behaviour this class adds to its base.
        /// </summary>
        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
