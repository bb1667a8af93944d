/*
 * Builds a Xamarin.Forms page whose toolbar has one icon button, wired to a "Fine" command on the
 * page's binding context.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinePartecipanteInterventoPage : ContentPage
    {
        public FinePartecipanteInterventoPage()
        {
            InitializeComponent();

            ToolbarItem btnFine = new ToolbarItem() { IconImageSource = App.ConvertImage("Action", "action_login") };
            // The tap action is looked up by name in the binding context.
            btnFine.SetBinding(MenuItem.CommandProperty, new Binding("Fine"));

            ToolbarItems.Add(btnFine);
        }
    }
}
