/*
 * Forms side of the main interventions list. The constructor finds the actual ListInterventoPage,
 * which on Android sits inside a PSSNavigationPage and on iOS is the page itself. When the base
 * allows switching between closed and open items, it adds calendar and swap toolbar buttons whose
 * commands are bound by name. The title and the swap icon follow VisualizzaChiusi. Tapping an item
 * opens its detail page, and the calendar opens a one-day CollegaPage for the chosen colleague.
 */
using System.Threading.Tasks;
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Root;
using GarveLor.ViewModels.Expand;
using CyroLio;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Intereventi
{
    public class ListInterventoViewModel : ListInterventoViewModelBase
    {
        readonly Page _page;
        readonly ListInterventoPage _realPage;

        public ListInterventoViewModel(Page page, System.Guid? idCentrale = null, System.Guid? idCliente = null) : base(idCentrale, idCliente)
        {
            _page = page;
            try
            {
                // A failed cast is swallowed by the empty catch and leaves _realPage null, as does
                // any platform other than Android and iOS.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        _realPage = ((PSSNavigationPage) _page).CurrentPage as ListInterventoPage;
                        break;
                    case Device.iOS:
                        _realPage = ((ListInterventoPage) _page);
                        break;
                }
            }
            catch{}
            // Default title, replaced below when switching is allowed.
            PageTitle = TextResources.MainTabs_Interventi;
            if (CanCambiaVisualizzaChiusiProp)
            {
                if (_realPage != null)
                {
                    _realPage.ApriCalendarioBtn = new ToolbarItem { IconImageSource = App.ConvertImage("Action", "action_calendar") };
                    // The command is bound by property name, so it resolves against whatever
                    // BindingContext the page carries.
                    _realPage.ApriCalendarioBtn.SetBinding(MenuItem.CommandProperty, "ApriCalendarioTecnico");
                    _realPage.ToolbarItems.Add(_realPage.ApriCalendarioBtn);
                    _realPage.SwapVisualizzazioneBtn = new ToolbarItem { IconImageSource = App.ConvertImage("Action", "action_swap") };
                    _realPage.SwapVisualizzazioneBtn.SetBinding(MenuItem.CommandProperty, "CambiaVisualizzazioneChiusiInCarico");
                    _realPage.ToolbarItems.Add(_realPage.SwapVisualizzazioneBtn);
                }
                // With VisualizzaChiusi true the title comes from "Interventi_Chiusi", otherwise
                // from "Interventi_DaFare".
                PageTitle = CostantiApp.ResourceManager.GetString(VisualizzaChiusi ? "Interventi_Chiusi" : "Interventi_DaFare");
            }
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async void MostraMessaggio(string messaggio, string titolo)
        {
            await (_page?.DisplayAlert(titolo, messaggio, TextResources.Ok) ?? Task.CompletedTask);
        }

        public override async void ExeTap(InterventoEsportato intervento)
        {
            var interventoPage = new InterventoPage(){Title = intervento.Titolo};
            var interventoVM = new InterventoViewModel(intervento, interventoPage);
            interventoPage.BindingContext = interventoVM;
            await _page.Navigation.PushAsync(interventoPage);
        }

        protected override void VisualizzaChiusiChanged()
        {
            // Uses _realPage and its swap button as set up in the constructor, without a null
            // check. The button is taken out, given the filled or plain swap icon, and added back
            // at the end of the toolbar.
            _realPage.ToolbarItems.Remove(_realPage.SwapVisualizzazioneBtn);
            _realPage.SwapVisualizzazioneBtn.IconImageSource = App.ConvertImage("Action", VisualizzaChiusi ? "action_swap_fill" : "action_swap");
            _realPage.ToolbarItems.Add(_realPage.SwapVisualizzazioneBtn);
            PageTitle = CostantiApp.ResourceManager.GetString(VisualizzaChiusi ? "Interventi_Chiusi" : "Interventi_DaFare");
        }

        protected override async Task NavigaPaginaCalendario(CyroLio.ViewModelsBase.Centrali.Colleghi.CollegaViewModel collega)
        {
            var view = new CollegaPage() { Title = collega.Nome };
            var vm = new CollegaPageViewModel(collega, view);
            view.BindingContext = vm;
            // The colleague page is opened showing a single day.
            view.SetDayCount(1);
            await _page.Navigation.PushAsync(view);
        }
    }
}
