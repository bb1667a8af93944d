/*
 * Xamarin.Forms page backed by compiled XAML, whose constructor builds the layout declared in
 * markup.
 */
using Frame = Xamarin.Forms.Frame;
using Label = Xamarin.Forms.Label;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Centrali.Centrale
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssistenzaCentraleAggiungiAllegatoPage : ContentPage
    {
        public AssistenzaCentraleAggiungiAllegatoPage()
        {
            // Named XAML elements stay null until this call.
            InitializeComponent();
        }
    }
}
