/*
 * Code-behind for a page that loads its compiled XAML layout and passes each tapped list item to
 * the view model's Tap command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Centrali.Centrale {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ListColleghiView : ContentPage {

        /// <summary>
        /// Constructor.
        /// </summary>
        public ListColleghiView () {

            // Inizializzo
            InitializeComponent ();

            // Imposto gli eventi
            Lista.ItemTapped += Tap;

        }

        /// <summary>
        /// The cast requires BindingContext to be a ListColleghiViewModel when a tap arrives.
        /// </summary>
        private async void Tap (object sender, ItemTappedEventArgs e) {

            // Controllo
            if (e == null) {
                // Missing event data means no item to pass, so the command is skipped.
                return;
            }

            // Eseguo
            ((ListColleghiViewModel) BindingContext).Tap.Execute (e.Item);

        }
    }
}
