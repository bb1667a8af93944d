/*
 * Binds a panel's user list to its host page, which it uses only to show the no-connection notice.
 */
using System;
using CyroLio.ViewModelsBase.Centrali.Utenti;
using Xamarin.Forms;
using GarveLor.Localization;
using System.Threading.Tasks;

namespace GarveLor.ViewModels.Centrali.Utenti
{
    public class ListUtentiViewModel : ListUtentiViewModelBase
    {
        private readonly Page _page;

        public ListUtentiViewModel(Guid idCentrale, Page page) : base(idCentrale)
        {
            _page = page;
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
