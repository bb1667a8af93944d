/*
 * Settings page whose constructor adds a save toolbar button and whose two tap handlers open
 * external web pages in the device browser.
 */
using GarveLor.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Impostazioni
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImpostazioniPage : ContentPage
    {
        public ImpostazioniPage()
        {
            InitializeComponent();

            var salva = new ToolbarItem
            {
                IconImageSource = App.ConvertImage("Action", "action_salva")
            };            
            // The command comes from a property named Salva on the page's BindingContext, so the
            // button has no command until such a context is set.
            salva.SetBinding(MenuItem.CommandProperty, "Salva");

            ToolbarItems.Add(salva);

        }

        private void Icons8TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.OpenUri(new Uri("https://icons8.com"));
            }
            catch (Exception)
            {
                // Any failure while opening the link is swallowed and the page stays as it is.
                return;
            }
        }

        private void Privacy_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.OpenUri(new Uri("http://www.appvendor.example/home/privacy"));
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
