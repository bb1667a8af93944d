/*
 * Code-behind for a page that adds a toolbar button bound to the view model's InviaComando and
 * drives a client autosuggest box. Typed text filters the view model's Clienti into
 * ClientiFiltrati, and a chosen suggestion is stored in ClienteSelezionato. Each handler casts
 * BindingContext to AggiungiCentraleViewModel, so that view model must be set before the box
 * raises events.
 */
using System.Linq;
using ModelProject;
using GarveLor.ViewModels.Tecnico;
using Xamarin.Forms;

namespace GarveLor.Pages.Tecnico
{
    public partial class AggiungiCentralePage : ContentPage
    {
        public AggiungiCentralePage()
        {
            InitializeComponent();

            ToolbarItem TbInvio = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_ok"),
            };
            // The path resolves against the inherited BindingContext, so the command comes from
            // the view model.
            TbInvio.SetBinding(ToolbarItem.CommandProperty, "InviaComando");
            ToolbarItems.Add(TbInvio);
        }

        private void AutoSuggestClienti_TextChanged(dotMorten.Xamarin.Forms.AutoSuggestBox sender, dotMorten.Xamarin.Forms.AutoSuggestBoxTextChangedEventArgs e)
        {
            // Only typing refilters, so setting Text from code, as the other handlers do, leaves
            // the list alone.
            if (e.Reason == dotMorten.Xamarin.Forms.AutoSuggestionBoxTextChangeReason.UserInput)
            {
                AggiungiCentraleViewModel viewmodel = (AggiungiCentraleViewModel)BindingContext;

                // Case-insensitive substring match: typing "ros" keeps an entry whose NumeroNome
                // is "12 Rossi".
                var s = viewmodel.Clienti.Where(em => em.NumeroNome.ToLower().Contains(sender.Text.ToLower()));

                viewmodel.ClientiFiltrati = new ObservableCollection<ClienteEsportato>(s);
            }
        }

        private void AutoSuggestClienti_QuerySubmitted(dotMorten.Xamarin.Forms.AutoSuggestBox sender, dotMorten.Xamarin.Forms.AutoSuggestBoxQuerySubmittedEventArgs e)
        {
            //qui ci trovi il suggerimento scelto attraverso il tastierino
            var source = e.ChosenSuggestion?.ToString() ?? sender.Text.ToLower();

            // A blank submission returns before the box is emptied.
            if (string.IsNullOrWhiteSpace(source))
                return;

            var viewmodel = (AggiungiCentraleViewModel)BindingContext;

            sender.Text = "";
        }
        private void AutoSuggestClienti_SuggestionChosen(dotMorten.Xamarin.Forms.AutoSuggestBox sender, dotMorten.Xamarin.Forms.AutoSuggestBoxSuggestionChosenEventArgs e)
        {
            // The box is emptied before the null check, so it clears even when no item was
            // selected.
            sender.Text = "";

            if (e.SelectedItem == null)
                return;

            var viewmodel = (AggiungiCentraleViewModel)BindingContext;

            viewmodel.ClienteSelezionato = (ClienteEsportato)e.SelectedItem;
            sender.Text = "";
        }
    }
}
