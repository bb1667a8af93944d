/*
 * Sends each tap on the Lista list to the bound ListUtentiComandiViewModel's TapUtente command, or
 * clears the selection when another context is bound.
 */
using GarveLor.ViewModels.Expand;

using Xamarin.Forms;

namespace GarveLor.Pages.Centrali.Centrale
{
	public partial class ListUtentePage : ContentPage
	{
		public ListUtentePage()
		{
			InitializeComponent();
			// Subscribed after InitializeComponent, which creates Lista from the XAML.
			Lista.ItemTapped += Tap;
		}

		private void Tap(object sender, ItemTappedEventArgs e)
		{
			if(e == null)
				return;
			if(BindingContext is ListUtentiComandiViewModel model)
				model.TapUtente.Execute(e.Item);
			else
				Lista.SelectedItem = null;
		}
	}
}
