/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; it adds no logic.
 */
using GarveLor.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Permessi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PermessoOperatorePage : ContentPage
    {
        public PermessoOperatorePage()
        {
            // Builds the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
