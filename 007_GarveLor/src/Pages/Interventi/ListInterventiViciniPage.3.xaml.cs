using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListInterventiViciniPage : ContentPage
    {
        public ListInterventiViciniPage()
        {
            // Builds the markup's ListView; ListInterventi stays null until this runs.
            InitializeComponent();
        }
    }
}
