/*
 * Routes each tap on the list to the bound view model's Tap command, passing the tapped item.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using GarveLor.ViewModels.Expand;
using Xamarin.Forms;

namespace GarveLor.Pages.Centrali.Centrale
{
    public partial class ListExpandPage : ContentPage
    {
        public ListExpandPage()
        {
            InitializeComponent();
            // Lista exists only after InitializeComponent, so the handler is attached afterwards.
            Lista.ItemTapped += Tap;
        }

        private void Tap(object sender, ItemTappedEventArgs e)
        {
            ListExpandViewModel VM = (ListExpandViewModel)BindingContext;
            VM.Tap.Execute(e.Item);
        }
    }
}
