/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using GarveLor.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NuovoInterventoPage : ContentPage
    {
        public NuovoInterventoPage()
        {
            // Named XAML elements stay null until this call builds the layout.
            InitializeComponent();
        }
    }
}
