/*
 * Gives the shared custom-article form a Forms page to navigate and show alerts on. The article
 * collection it receives is handed to the base class unchanged.
 */
using System;
using System.Threading.Tasks;
using ModelProject;
using GarveLor.Localization;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Intereventi
{
    public class AggiungiArticoloCustomViewModel : AggiungiArticoloCustomViewModelBase
    {
        readonly Page _page;

        public AggiungiArticoloCustomViewModel(ObservableCollection<ArticoloViewModel> articoli, Page page) : base(articoli)
        {
            _page = page;
        }

        /// <summary>
        /// Icon path is built by App.ConvertImage from a folder and a file name.
        /// </summary>
        public string IconAdd => App.ConvertImage("Action", "action_salva");

        protected override void Indietro()
        {
            // Indietro is void, so it returns without waiting for the pop to finish.
            _page.Navigation.PopAsync();
        }


        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }
    }
}
