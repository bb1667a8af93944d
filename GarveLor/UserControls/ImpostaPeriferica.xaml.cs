/*
 * Defines a Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using GarveLor.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImpostaPeriferica : ContentView
    {
        public ImpostaPeriferica()
        {
            // Loads the XAML-declared content; the view stays empty until this runs.
            InitializeComponent();
        }
    }
}
