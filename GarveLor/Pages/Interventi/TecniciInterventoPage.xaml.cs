/*
 * A Xamarin.Forms page whose layout is defined in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TecniciInterventoPage : ContentPage
    {
        public TecniciInterventoPage()
        {
            // Builds the XAML-declared elements; named controls stay null until this call runs.
            InitializeComponent();
        }
    }
}
