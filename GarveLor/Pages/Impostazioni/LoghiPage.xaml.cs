/*
 * Code-behind for a compiled-XAML content page whose constructor builds the page from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarveLor.ViewModels;
using GarveLor.Localization;
using DevExpress.XamarinForms.Scheduler;

namespace GarveLor.Pages.Impostazioni
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoghiPage : ContentPage
	{

		public LoghiPage()
		{
			// Creates the XAML-declared controls; named elements stay null until this returns.
			InitializeComponent();
		}
	}
}
