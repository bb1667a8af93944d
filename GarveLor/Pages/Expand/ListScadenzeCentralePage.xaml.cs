/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using GarveLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Expand
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListScadenzeCentralePage : ContentPage
    {
        public ListScadenzeCentralePage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
