/*
 * Scrolls the page's update list to its last item each time the page appears, and does nothing
 * when the list has no items.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AggiornamentiInterventoPage : ContentPage
    {
        public AggiornamentiInterventoPage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            if (ListAggiornamenti.ItemsSource == null)
                return;
            // If ItemsSource is any other collection type, "as" gives null and the page does not
            // scroll.
            var list = (ListAggiornamenti.ItemsSource as ModelProject.ObservableCollection<ModelProject.AggiornamentoInterventoEsportato>);
            if (list == null || !list.Any())
                return;
            var lastOne = list.LastOrDefault();
            // ScrollToPosition.End puts the last item at the bottom of the view, and the scroll is
            // animated.
            ListAggiornamenti.ScrollTo(lastOne, ScrollToPosition.End, true);
        }
    }
}
