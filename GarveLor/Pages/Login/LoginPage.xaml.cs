/*
 * Sets up the login screen: it clears the navigation history so Back cannot return to earlier
 * pages, adds a login toolbar button that runs the binding context's Accedi command, and turns off
 * capitalization for the username field.
 */
using GarveLor.Localization;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();

            // Rimuove le pagine nel NavigationStack per evitare che dopo il login sia possibile andare indietro
            foreach (var p in Navigation.NavigationStack.ToList())
            {
                // Iterates a ToList snapshot, because removing pages changes the live
                // NavigationStack during enumeration.
                Navigation.RemovePage(p);
            }

            var toolbaritemLogin = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_login"),
                AutomationId = "btnLogin"
            };
            // The item has no command until the BindingContext exposes an Accedi property.
            toolbaritemLogin.SetBinding(MenuItem.CommandProperty, "Accedi");
            ToolbarItems.Add(toolbaritemLogin);

            // CapitalizeNone keeps the username exactly as typed.
            EntryUsername.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeNone);
        }
    }
}
