using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    public partial class ListInterventoPage : ContentPage
    {
        /// <summary>
        /// Has no BindingContext of its own; bindings like SearchResults require one assigned
        /// externally.
        /// </summary>
        public ListInterventoPage()
        {
            InitializeComponent();
        }
    }
}
