using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using InterfacceStd;
using CyroLioStd.ViewModels;
using GarveLor.ViewModels;
using GarveLor.Localization;
using DevExpress.XamarinForms.Scheduler;
using GarveLor.Classes;

namespace GarveLor.Pages.Impostazioni
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoghiPage : ContentPage
	{

		/// <summary>
		/// No BindingContext is set here, so the bindings to PercorsoIcona, UpdateIcona and Salva
		/// resolve only once a caller assigns one.
		/// </summary>
		public LoghiPage()
		{
			InitializeComponent();
		}
	}
}
