/*
 * Whenever the page appears, it raises a property change for its AssistenzaViewModel's Allegati,
 * but only if that collection is non-null and non-empty.
 */
#pragma warning disable 1591

using System.Linq;

namespace GarveLor.Pages.Centrali.Centrale {
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class AssistenzaCentraleAllegatiPage : global::Xamarin.Forms.ContentPage {
		public AssistenzaCentraleAllegatiPage() {
			InitializeComponent();
		}
		protected override void OnAppearing() {
			base.OnAppearing();
			// BindingContext must already be an AssistenzaViewModel here, or the cast or the
			// Allegati access throws.
			var vm = (ViewModels.Centrali.AssistenzaViewModel)this.BindingContext;
			if (vm.Allegati != null && vm.Allegati.Any())
				vm.RaisePropertyChanged(() => vm.Allegati);
		}
	}
}

#pragma warning restore 1591
