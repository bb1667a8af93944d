/*
 * Lists items through a ListCentraliViewModel expected as BindingContext, forwarding taps and
 * reloading data on each appearance; operators with creation enabled also get an add button.
 */
using System;

using Xamarin.Forms;
using GarveLor.ViewModels.Centrali;
using Xamarin.Forms.Xaml;


namespace GarveLor.Pages.Centrali
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListCentralePage : ContentPage
    {        
        public ListCentralePage(bool canCreareCentrale = true)
        {
            this.InitializeComponent();
            if (App.Utente.IsOperatore && App.Utente.CreazioneCentraliAbilitata)
            {

                // The add button needs both user permissions and this flag, so callers can hide it
                // by passing false.
                if (canCreareCentrale)
                {
                    var addButton = new ToolbarItem() { IconImageSource = (ImageSource)App.ConvertImage("Action", "action_aggiungi") };
                    // The binding resolves AggiungiCentrale on whatever BindingContext is set
                    // later.
                    addButton.SetBinding(ToolbarItem.CommandProperty, nameof(ListCentraliViewModel.AggiungiCentrale));
                    ToolbarItems.Add(addButton);
                }
            }
            Lista.ItemTapped += Tap;
        }
        /// <summary>
        /// The direct cast throws unless BindingContext is a ListCentraliViewModel.
        /// </summary>
        void Tap(object sender, ItemTappedEventArgs e)
        {
            ((ListCentraliViewModel)BindingContext).Tap.Execute(e.Item);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as ListCentraliViewModel)?.CaricaDati();
        }
    }
}
