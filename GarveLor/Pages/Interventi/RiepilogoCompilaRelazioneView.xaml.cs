/*
 * Builds a summary page whose toolbar button runs the Compila command of the page's binding
 * context, and whose ListaTecnici layout shows each item through a template built in code.
 * LoadRiepilogoTemplate puts a header line above a three-row grid. AddCaption fills the grid's
 * left column and AddValue its right, so each row index must be given to both.
 */
using System;
using Xamarin.Forms;
using GarveLor.Localization;

namespace GarveLor.Pages.Interventi
{
    public partial class RiepilogoCompilaRelazioneView : ContentPage
    {
        public RiepilogoCompilaRelazioneView()
        {
            InitializeComponent();

            ToolbarItem tb = new ToolbarItem
            {
                IconImageSource = (ImageSource)App.ConvertImage("Action", "action_login"),
            };

            // Bound by path, so the command comes from the page's BindingContext, not from any
            // list item.
            tb.SetBinding(ToolbarItem.CommandProperty, "Compila");

            ToolbarItems.Add(tb);

            // ListaTecnici is only assigned once InitializeComponent has run, so this must follow
            // that call.
            BindableLayout.SetItemTemplate(ListaTecnici, new DataTemplate(LoadRiepilogoTemplate));
        }

		private static View LoadRiepilogoTemplate ()
		{
			var root = new StackLayout { Spacing = 0 };

			var header = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };

			var nomeLabel = new Label { FontSize = 14 };
			nomeLabel.SetBinding (Label.TextProperty, new Binding ("Nome"));
			header.Children.Add (nomeLabel);

			// With Nome "A" and OraSelezionata 8, the header reads "A (8h)".
			header.Children.Add (new Label { FontSize = 14, Text = " (" });

			var oraLabel = new Label { FontSize = 14 };
			oraLabel.SetBinding (Label.TextProperty, new Binding ("OraSelezionata"));
			header.Children.Add (oraLabel);

			header.Children.Add (new Label { FontSize = 14, Text = "h)" });

			root.Children.Add (header);

			var grid = new Grid { RowSpacing = 0 };
			// The Auto column fits the widest caption, and the star column gives values the rest.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });

			AddCaption (grid, 0, "Relazione_Km");
			AddValue (grid, 0, "DistanzaSelezionataPerRiepilogo");
			AddCaption (grid, 1, "Relazione_KmStrada");
			AddValue (grid, 1, "KmDistanza");
			AddCaption (grid, 2, "Relazione_TempoStrada");
			AddValue (grid, 2, "TempoStrada");

			root.Children.Add (grid);

			return root;
		}

		private static void AddCaption (Grid grid, int row, string textKey)
		{
			var label = new Label { FontSize = 12, FontAttributes = FontAttributes.Italic };
			Grid.SetRow (label, row);
			Grid.SetColumn (label, 0);
			// Translated when the template creates a view and set as plain text, not as a binding.
			label.Text = (string)new TranslateExtension { Text = textKey }.ProvideValue (null);
			grid.Children.Add (label);
		}

		private static void AddValue (Grid grid, int row, string path)
		{
			var label = new Label { FontSize = 13, FontAttributes = FontAttributes.Italic };
			Grid.SetRow (label, row);
			Grid.SetColumn (label, 1);
			label.SetBinding (Label.TextProperty, new Binding (path));
			grid.Children.Add (label);
		}
    }
}
