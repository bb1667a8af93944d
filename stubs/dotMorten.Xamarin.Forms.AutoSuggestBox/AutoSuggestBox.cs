// Stand-in for dotMorten.Xamarin.Forms.AutoSuggestBox: a text box whose suggestions are its
// ItemsSource. There is no keyboard, so the user's actions are methods: TypeText (TextChanged
// with UserInput) and ChooseSuggestion (SuggestionChosen, then QuerySubmitted with the item).
// Text set from code raises TextChanged with ProgrammaticChange.
using System;
using System.Collections;
using Xamarin.Forms;

namespace dotMorten.Xamarin.Forms
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public enum AutoSuggestionBoxTextChangeReason
    {
        UserInput,
        ProgrammaticChange
    }

    public class AutoSuggestBoxTextChangedEventArgs : EventArgs
    {
        internal AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason reason)
        {
            Reason = reason;
        }

        public AutoSuggestionBoxTextChangeReason Reason { get; }
    }

    public class AutoSuggestBoxQuerySubmittedEventArgs : EventArgs
    {
        internal AutoSuggestBoxQuerySubmittedEventArgs(object chosenSuggestion)
        {
            ChosenSuggestion = chosenSuggestion;
        }

        public object ChosenSuggestion { get; }
    }

    public class AutoSuggestBoxSuggestionChosenEventArgs : EventArgs
    {
        internal AutoSuggestBoxSuggestionChosenEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }

    public class AutoSuggestBox : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(AutoSuggestBox), "",
            propertyChanged: (b, vecchio, nuovo) => ((AutoSuggestBox)b).TestoCambiato());

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(AutoSuggestBox));

        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(AutoSuggestBox));

        private AutoSuggestionBoxTextChangeReason _motivo = AutoSuggestionBoxTextChangeReason.ProgrammaticChange;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        public event TypedEventHandler<AutoSuggestBox, AutoSuggestBoxTextChangedEventArgs> TextChanged;

        public event TypedEventHandler<AutoSuggestBox, AutoSuggestBoxQuerySubmittedEventArgs> QuerySubmitted;

        public event TypedEventHandler<AutoSuggestBox, AutoSuggestBoxSuggestionChosenEventArgs> SuggestionChosen;

        /// <summary>The user types: the box's text becomes <paramref name="text"/>.</summary>
        public void TypeText(string text)
        {
            _motivo = AutoSuggestionBoxTextChangeReason.UserInput;
            Text = text;
            _motivo = AutoSuggestionBoxTextChangeReason.ProgrammaticChange;
        }

        /// <summary>The user picks <paramref name="item"/> among the suggestions shown (ItemsSource).</summary>
        public void ChooseSuggestion(object item)
        {
            if (ItemsSource == null || !ItemsSource.Contains(item))
            {
                throw new ArgumentException("Il suggerimento non è tra quelli mostrati", nameof(item));
            }
            // In this stub, choosing a suggestion leaves Text unchanged. The library's box, by
            // default, also sets Text to the chosen item and raises TextChanged with reason
            // SuggestionChosen, a value this stub's enum does not have.
            SuggestionChosen?.Invoke(this, new AutoSuggestBoxSuggestionChosenEventArgs(item));
            QuerySubmitted?.Invoke(this, new AutoSuggestBoxQuerySubmittedEventArgs(item));
        }

        private void TestoCambiato()
        {
            // Text set by a handler during this event is a programmatic change.
            var motivo = _motivo;
            _motivo = AutoSuggestionBoxTextChangeReason.ProgrammaticChange;
            TextChanged?.Invoke(this, new AutoSuggestBoxTextChangedEventArgs(motivo));
        }
    }
}
