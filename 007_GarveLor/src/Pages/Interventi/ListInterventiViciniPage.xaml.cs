using GarveLor.ViewModels.Intereventi;
using GarveLor.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListInterventiViciniPage : ContentPage
    {
        public ListInterventiViciniPage()
        {
            InitializeComponent();
            ListInterventi.ItemTapped += Tap;
        }

        void Tap(object sender, ItemTappedEventArgs e)
        {
            // Operators open the tapped intervention through the view model command; for other
            // users the selection is only cleared, so the row does not stay highlighted.
            if (App.Utente.IsOperatore)
            {
                ((ListInterventiViciniViewModel)BindingContext).Tap.Execute(e.Item);
            }
            else
            {
                if (e == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Reloads on every appearance, including returning from an intervention; skipped if the
        /// binding context is not this view model.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as ListInterventiViciniViewModel)?.Ricarica();
        }
    }
}
