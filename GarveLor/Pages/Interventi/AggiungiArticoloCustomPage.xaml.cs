/*
 * Code-behind for a Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AggiungiArticoloCustomPage : ContentPage
    {
        public AggiungiArticoloCustomPage()
        {
            // Loads the XAML-declared controls into this page.
            InitializeComponent();
        }
    }
}
