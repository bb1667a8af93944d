using GarveLor.ViewModels.Intereventi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListInterventoPage : ContentPage
    {
        public ToolbarItem SwapVisualizzazioneBtn { get; set; }
        public ToolbarItem ApriCalendarioBtn { get; set; }
        public ListInterventoPage()
        {
            InitializeComponent();
            ListInterventi.ItemTapped += Tap;
        }

        void Tap(object sender, ItemTappedEventArgs e)
        {
            // Only operators open the tapped job; for everyone else the tap is just undone.
            if(App.Utente.IsOperatore)
                ((ListInterventoViewModel)BindingContext).Tap.Execute(e.Item);
            else
            {
                // Clearing the selection keeps the row from staying highlighted for users who
                // cannot open it.
                if (e == null) return;

                ((ListView)sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Reloads every time the page appears, including on return from a job. Does nothing unless
        /// the binding context is a ListInterventoViewModel.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            (BindingContext as ListInterventoViewModel)?.Ricarica();
        }
    }
}
