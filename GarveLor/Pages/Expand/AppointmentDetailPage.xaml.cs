/*
 * Xamarin.Forms page whose layout comes entirely from its XAML.
 */
using Xamarin.Forms;

namespace GarveLor.Pages.Expand
{
	public partial class AppointmentDetailPage : ContentPage
	{
		public AppointmentDetailPage()
		{
			// Builds the XAML-declared controls; without this the page stays empty.
			InitializeComponent();
		}
	}
}
