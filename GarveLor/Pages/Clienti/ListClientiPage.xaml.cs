/*
 * Passes taps on the page's list to the Tap command of the bound view model, along with the tapped
 * item.
 */
using Xamarin.Forms;

namespace GarveLor.Pages.Clienti
{
    public partial class ListClientiPage : ContentPage
    {
        public ListClientiPage()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates Lista.
            Lista.ItemTapped += Tap;
        }

        private void Tap(object sender, ItemTappedEventArgs e)
        {
            (BindingContext as ViewModels.Clienti.ListClientiViewModel).Tap.Execute(e.Item);
        }
    }
}
