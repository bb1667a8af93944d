/*
 * Code-behind for a ticket page with a list of updates and an entry for a new message. On iOS it
 * pads the page bottom while the entry has focus, it clears the list selection after each tap, and
 * each time the page appears it scrolls to the newest update when the list has items.
 */
using System.Linq;
using Xamarin.Forms;
namespace GarveLor.Pages.Ticket
{
    public partial class TicketPage: ContentPage
    { 
        public TicketPage()
        {
            InitializeComponent();
            // A keyboard built with no flags has no automatic capitalization, spellcheck or
            // suggestions.
            EntryNuovoMessaggio.Keyboard = Keyboard.Create(KeyboardFlags.None);
            if (Device.RuntimePlatform == Device.iOS)
            {
                EntryNuovoMessaggio.Focused += (sender, e) =>
                {
                    // Bottom padding is added only while the entry has focus; Unfocused sets every
                    // side back to zero.
                    this.Padding = new Thickness(0, 0, 0, 210);
                };
                EntryNuovoMessaggio.Unfocused += (sender, e) =>
                {
                    this.Padding = new Thickness(0, 0);
                };
            }
            ListAggiornamenti.ItemTapped += Tap;
        }
        void Tap(object sender, ItemTappedEventArgs e)
        {
            // Setting SelectedItem to null after each tap leaves no row highlighted.
            if (e == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        }
        protected override void OnAppearing()
        {
            if (ListAggiornamenti.ItemsSource == null)
            {
                return;
            }
            else
            {
                // The cast throws if ItemsSource holds any other collection type.
                var aggiornamenti = (ModelProject.ObservableCollection<ModelProject.AggiornamentoTicketEsportato>)ListAggiornamenti.ItemsSource;
                if (aggiornamenti.Any() == false)
                {
                    return;
                }
                else
                {
                    var lastItem = aggiornamenti.LastOrDefault();

                    // ScrollToPosition.End places the last update at the bottom of the view, with
                    // animation.
                    ListAggiornamenti.ScrollTo(lastItem, ScrollToPosition.End, true);
                }
            }


        }

    }
}
