/*
 * Lists contacts on a Xamarin.Forms page, refreshing the bound view model each time the page
 * appears and acting on tapped items after a yes/no confirmation. The tapped contact's Tipo picks
 * the action: 1 places a call, 2 opens a mail link, and any other value is ignored.
 */
using System;
using ModelProject;
using GarveLor.Localization;
using GarveLor.ViewModels.Expand;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Centrali.Centrale
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContattiPage : ContentPage
    {
        public ContattiPage()
        {
            InitializeComponent();
            // The handler is attached once, in the constructor.
            Lista.ItemTapped += Tap;
        }

        protected override void OnAppearing()
        {
            // Refresh runs only when the binding context is a ListContattiViewModel.
            if (BindingContext is ListContattiViewModel vm)
            {
                vm.Refresh.Execute(null);
            }
        }

        private void Tap(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            // The cast expects every list item to be a ContattoEsportato.
            var contatto = (ContattoEsportato)e.Item;
            switch (contatto.Tipo)
            {
                case 1:
                    Chiama(contatto);
                    break;
                case 2:
                    InviaMail(contatto);
                    break;
            }
        }

        private async void InviaMail(ContattoEsportato contatto)
        {
            if (!await DisplayAlert(TextResources.TitoloMessaggio_Attenzione, TextResources.Messaggio_Mail, TextResources.Si, TextResources.No))
            {
                return;
            }

            // The mailto address is Contatto appended as is.
            Device.OpenUri(new Uri("mailto:" + contatto.Contatto));
        }

        private async void Chiama(ContattoEsportato contatto)
        {
            if (!await DisplayAlert(TextResources.TitoloMessaggio_Attenzione, TextResources.Messaggio_Chiama, TextResources.Si, TextResources.No))
            {
                return;
            }

            // Dialing goes through the platform's IPhoneCall registered with DependencyService.
            DependencyService.Get<Helpers.IPhoneCall>().MakeQuickCall(contatto.Contatto, contatto.Nome);
        }
    }
}
