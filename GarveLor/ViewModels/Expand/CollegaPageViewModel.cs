/*
 * Adapts the shared colleague view model to Xamarin.Forms by filling in the hooks the base class
 * leaves to the platform: a confirmation dialog before a phone call, colors for priority and
 * status labels, and the no-connection notice. Every dialog goes through the Page passed to the
 * constructor, so the instance should be built with the page it is bound to.
 */
using System;
using System.Threading.Tasks;
using ColorConverters;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using GarveLor.Helpers;
using GarveLor.Localization;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Centrali.Colleghi;
using CyroLio.ViewModelsBase.Scheduler;
using TicketEnumerazioni;
using Xamarin.Forms;
using ImageSource = Xamarin.Forms.ImageSource;

namespace GarveLor.ViewModels.Expand
{
    public class CollegaPageViewModel : CollegaPageViewModelBase
    {
        readonly Page _page;

        public CollegaPageViewModel(CollegaViewModel collega, Page page) : base(collega)
        {
            _page = page;
        }

        public string CallImage => App.ConvertImage("Action", "action_call_green");

        protected override async Task Chiama()
        {
            // Returns without dialing when the user taps No; the dialer is resolved through
            // DependencyService each time the call is made.
            if(!await _page.DisplayAlert(TextResources.TitoloMessaggio_Attenzione, TextResources.Messaggio_Chiama, TextResources.Si, TextResources.No)) return;
            DependencyService.Get<IPhoneCall>().MakeQuickCall(Collega.NumeroTelefono, Collega.Nome);
        }

        protected override AppointmentLabelsViewModel ConvertLabel(EnumPriorita priorita)
        {
            // ColorGetter gives a hex string for each priority, which Color.FromHex turns into a
            // Forms color.
            var color = Color.FromHex(ColorGetter.GetColor(priorita));
            return new AppointmentLabelsViewModel(priorita, color);
        }

        protected override AppointmentStatusViewModel ConvertStatus(StatoIntervento stato)
        {
            var color = Color.FromHex(ColorGetter.GetColor(stato));
            return new AppointmentStatusViewModel(stato, color);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }
    }
}
