/*
 * Code-behind for a Xamarin.Forms page whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Veicoli
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VeicoloOperatorePage : ContentPage
	{
		public VeicoloOperatorePage ()
		{
			// Builds the XAML-declared controls; their generated named fields stay null before
			// this call.
			InitializeComponent ();
		}
	}
}
