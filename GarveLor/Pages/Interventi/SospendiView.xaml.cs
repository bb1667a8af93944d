/*
 * A page with one toolbar button that runs a command bound from the page's binding context, chosen
 * by the constructor flag, and then closes the page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SospendiView : ContentPage
    {
        public SospendiView(bool scarica=false)

        {
            InitializeComponent();

            //bottone   LOGIN
            ToolbarItem but_login = new ToolbarItem() { IconImageSource = App.ConvertImage("Action", "action_login") };
            // With scarica true the button binds to ConcludiScaricaIntervento, otherwise to
            // ConcludiSospendi.
            but_login.SetBinding(MenuItem.CommandProperty, scarica? "ConcludiScaricaIntervento": "ConcludiSospendi");
            ToolbarItems.Add(but_login);
            but_login.Clicked += ButLogin_Clicked;
        }


        private async void ButLogin_Clicked(object sender, EventArgs e)
        {
            // Pressing the button also pops this page off the navigation stack.
            await Navigation.PopAsync();
        }

    }
}
