using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarveLor.Converters;
using GarveLor.Converters.Interventi;
using GarveLor.Localization;

namespace GarveLor.Pages.Interventi
{
	/// <summary>
	/// Classe che mostra un elenco di Interventi in base al ViewModel passato in inizializzazione
	/// </summary>
	public partial class ListInterventoPage : ContentPage
	{
		private SearchBar EntryRicerca;
		private ListView ListInterventi;
		
		/// <summary>
		/// Costruttore
		/// </summary>
		public ListInterventoPage()
		{
			// Timing is only written to debug output.
			System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

			Debug.WriteLine("ListInterventoPage1139:" + sw.Elapsed.TotalSeconds);
			InitializeComponent();

			Debug.WriteLine("ListInterventoPage1142:" + sw.Elapsed.TotalSeconds);
		}

		/// <summary>
		/// Builds the page in code. Indicator, message and stack share one grid cell, so the
		/// visibility bindings on Interventi decide which shows: the message when the list is
		/// empty, otherwise the list.
		/// </summary>
		private void InitializeComponent()
		{
			var inverseListToBoolConverter = new InverseListToBoolConverter();
			var listToBoolConverter = new ListToBoolConverter();
			var objectToBoolConverter = new ObjectToBoolConverter();

			Resources = new ResourceDictionary
			{
				{ "ToStringConverter", new ToStringConverter() },
				{ "DateToStringConverter", new DateToStringConverter() },
				{ "IntToBoolConverter", new IntToBoolConverter() },
				{ "ListToBoolConverter", listToBoolConverter },
				{ "InverseListToBoolConverter", inverseListToBoolConverter },
				{ "StatoInterventoToStringConverter", new StatoInterventoToStringConverter() },
				{ "StatoInterventoToColorConverter", new StatoInterventoToColorConverter() },
				{ "PrioritaToColorConverter", new PrioritaToColorConverter() },
				{ "PrioritaToStringConverter", new PrioritaToStringConverter() },
				{ "ObjectToBoolConverter", objectToBoolConverter },
				{ "Date2ToStringConverter", new Date2ToStringConverter() }
			};

			SetBinding(TitleProperty, new Binding("PageTitle"));
			BackgroundColor = Device.RuntimePlatform == Device.Android
				? Color.FromRgb(245, 245, 245)
				: Color.Default;

			var grid = new Grid();

			var indicator = new ActivityIndicator
			{
				Margin = new Thickness(5),
				VerticalOptions = LayoutOptions.Start,
				IsRunning = true
			};
			indicator.SetBinding(IsVisibleProperty, new Binding("IsRefreshing"));
			Grid.SetRow(indicator, 0);
			grid.Children.Add(indicator);

			var messageLabel = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				FontSize = 14
			};
			messageLabel.SetBinding(Label.TextProperty, new Binding("MessaggioPerUtente"));
			messageLabel.SetBinding(IsVisibleProperty, new Binding("Interventi", converter: inverseListToBoolConverter));
			grid.Children.Add(messageLabel);

			var stack = new StackLayout();

			EntryRicerca = new SearchBar
			{
				HeightRequest = 50,
				Placeholder = (string)((IMarkupExtension)new TranslateExtension { Text = "Interventi_Cerca" }).ProvideValue(null)
			};
			EntryRicerca.SetBinding(SearchBar.TextProperty, new Binding("FiltroRicerca", BindingMode.TwoWay));
			EntryRicerca.SetBinding(IsVisibleProperty, new Binding("Interventi", converter: objectToBoolConverter));
			stack.Children.Add(EntryRicerca);

			ListInterventi = new ListView(ListViewCachingStrategy.RetainElement)
			{
				SeparatorColor = Color.White,
				HasUnevenRows = true,
				IsPullToRefreshEnabled = true
			};
			ListInterventi.SetBinding(IsVisibleProperty, new Binding("Interventi", converter: listToBoolConverter));
			ListInterventi.SetBinding(ListView.ItemsSourceProperty, new Binding("Interventi"));
			ListInterventi.SetBinding(ListView.RefreshCommandProperty, new Binding("Refresh"));
			ListInterventi.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
			ListInterventi.ItemTemplate = new DataTemplate(LoadInterventoTemplate);
			stack.Children.Add(ListInterventi);

			grid.Children.Add(stack);

			Content = grid;
		}
	}
}
