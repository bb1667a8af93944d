/*
 * Code-behind for a page where the user picks email addresses through an AutoSuggestBox whose
 * lists live on a ScegliArticoliViewModel set as BindingContext. Typing refilters the suggestions,
 * submitting adds an address to the selected list, and a toolbar button runs the view model's
 * Compila2Done command.
 */
using dotMorten.Xamarin.Forms;
using ModelProject;
using GarveLor.Localization;
using GarveLor.ViewModels.Intereventi;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompilaPage2View : ContentPage {

        public CompilaPage2View() {
            InitializeComponent();

            ToolbarItem ButtonSaveOperatore = new ToolbarItem { IconImageSource = (ImageSource)App.ConvertImage("Action", "action_login") };
            // The path is resolved against the page's BindingContext, so that object must expose a
            // Compila2Done command for the button to do anything.
            ButtonSaveOperatore.SetBinding(MenuItem.CommandProperty, "Compila2Done");
            ToolbarItems.Add(ButtonSaveOperatore);
        }

        private void AutoSuggestBoxEmail_TextChanged(AutoSuggestBox sender, AutoSuggestBoxTextChangedEventArgs e) {
            // We only want to get results when it was a user typing, 
            // otherwise we assume the value got filled in by TextMemberPath 
            // or the handler for SuggestionChosen.
            if (e.Reason == AutoSuggestionBoxTextChangeReason.UserInput) {
                var vm = (ScegliArticoliViewModel)BindingContext;
                // Case-insensitive substring match that skips already selected addresses: typing
                // "Ros" keeps "rossi@x" but drops it once selected.
                var results = vm.EmailSuggerite.Where(em => !vm.EmailSelezionate.Contains(em) && em.ToLower().Contains(sender.Text.ToLower()));
                vm.EmailSuggeriteFiltrate = new ObservableCollection<string>(results);
                // The typed text goes first, so an address absent from the suggestions can still
                // be picked.
                vm.EmailSuggeriteFiltrate.Insert(0, sender.Text.ToLower());
            }
        }

        private void AutoSuggestBoxEmail_QuerySubmitted(AutoSuggestBox sender, AutoSuggestBoxQuerySubmittedEventArgs e) {
            // Without a chosen suggestion, the typed text is used, lowercased.
            string dest = e.ChosenSuggestion?.ToString() ?? sender.Text.ToLower();
            if (!string.IsNullOrWhiteSpace(dest)) {
                ScegliArticoliViewModel vm = (ScegliArticoliViewModel)BindingContext;
                vm.EmailSelezionate.Add(dest);
                vm.EmailSuggeriteFiltrate.Clear();
                sender.Text = "";
            }
        }

        private void AutoSuggestBoxEmail_SuggestionChosen(AutoSuggestBox sender, AutoSuggestBoxSuggestionChosenEventArgs e) {
            // Only clears the box; the selected list changes only in the QuerySubmitted handler.
            sender.Text = "";
        }
    }
}
