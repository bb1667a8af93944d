/*
 * Xamarin.Forms page whose layout is declared in XAML, compiled at build time; the code-behind
 * only loads it.
 */
using GarveLor.ViewModels.Permessi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Permessi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RichiediPermessoPage : ContentPage
    {
        public RichiediPermessoPage()
        {
            // Builds the controls declared in the XAML; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
