/*
 * Code-behind for a customer detail page: tapping phone or email reads the value from the bound
 * ClienteViewModel, asks for confirmation in a localized Yes/No alert, and only on Yes starts a
 * call or opens the mail app.
 */
using System;
using GarveLor.Helpers;
using GarveLor.Localization;
using GarveLor.ViewModels.Clienti;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Clienti.Cliente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoClientePage : ContentPage
    {
        public InfoClientePage()
        {
            InitializeComponent();
        }

        public void OnTelefonoTapped(object sender, EventArgs e)
        {
            ClienteViewModel clienteResult = this.BindingContext as ClienteViewModel;
            // Whitespace-only numbers count as missing, so no prompt appears.
            if (string.IsNullOrWhiteSpace(clienteResult.Telefono) == false)
            {
                this.Chiama(clienteResult.Telefono, clienteResult.NomeCliente);
            }
        }

        public void OnEmailTapped(object sender, EventArgs e)
        {
            ClienteViewModel clienteResult = this.BindingContext as ClienteViewModel;
            if (string.IsNullOrWhiteSpace(clienteResult.Email) == false)
            {
                InviaMail(clienteResult.Email);
            }
        }

        /// <summary>
        /// Being async void, the tap handler returns before the user answers the alert.
        /// </summary>
        private async void InviaMail(string email)
        {
            bool answer = await DisplayAlert(TextResources.TitoloMessaggio_Attenzione, TextResources.Messaggio_Mail, TextResources.Si, TextResources.No);
            if (answer)
            {
                // The mailto URI hands the address to the device's default mail app.
                Device.OpenUri(new Uri("mailto:" + email));
            }
        }

        private async void Chiama(string numero, string nome)
        {
            bool answer = await DisplayAlert(TextResources.TitoloMessaggio_Attenzione, TextResources.Messaggio_Chiama, TextResources.Si, TextResources.No);
            if (answer)
            {
                // The platform IPhoneCall implementation is resolved here, when the call is made.
                DependencyService.Get<IPhoneCall>().MakeQuickCall(numero, nome);
            }
        }
    }
}
