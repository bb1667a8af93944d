/*
 * Passes taps on the Lista list to a Tap command, choosing it by whether the bound context is a
 * ListComandiViewModel or a ComandoViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarveLor.ViewModels.Centrali.Comandi;
using CyroLio.ViewModelsBase.Centrali.Comandi;

namespace GarveLor.Pages.Centrali.Centrale
{
	public partial class ListComandiPage : global::Xamarin.Forms.ContentPage
	{
		public ListComandiPage()
		{
			InitializeComponent();
			// Lista is assigned only by InitializeComponent, so the handler is attached after it.
			Lista.ItemTapped += Tap;
		}

		private void Tap(object sender, ItemTappedEventArgs e)
		{
			var cvm = BindingContext as ListComandiViewModel;
			if (cvm != null)
			{
                ComandoViewModelBase comando = (ComandoViewModelBase)e.Item;
				
                cvm.Tap.Execute(comando);
			}
            else
            {
                // Both the tapped item and BindingContext must be ComandoViewModel here or the
                // casts throw; the item is given this page before the command runs.
                ComandoViewModel cmd = (ComandoViewModel)e.Item;
                cmd.Page = this;
                ((ComandoViewModel)BindingContext).Tap.Execute(cmd);
            }

		}
	}
}
