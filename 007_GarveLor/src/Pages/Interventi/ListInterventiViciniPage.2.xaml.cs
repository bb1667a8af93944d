using GarveLor.Converters;
using GarveLor.Converters.Interventi;
using GarveLor.Helpers;
using GarveLor.Localization;
using Xamarin.Forms;

namespace GarveLor.Pages.Interventi
{
    public partial class ListInterventiViciniPage : ContentPage
    {
        public ListInterventiViciniPage()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Converters go into Resources first because the message label's binding fetches
        /// InverseListToBoolConverter from them by key.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "ToStringConverter", new ToStringConverter() },
                { "DateToStringConverter", new DateToStringConverter() },
                { "IntToBoolConverter", new IntToBoolConverter() },
                { "ListToBoolConverter", new ListToBoolConverter() },
                { "InverseListToBoolConverter", new InverseListToBoolConverter() },
                { "StatoInterventoToStringConverter", new StatoInterventoToStringConverter() },
                { "StatoInterventoToColorConverter", new StatoInterventoToColorConverter() },
                { "PrioritaToColorConverter", new PrioritaToColorConverter() },
                { "PrioritaToStringConverter", new PrioritaToStringConverter() },
                { "ObjectToBoolConverter", new ObjectToBoolConverter() },
                { "Date2ToStringConverter", new Date2ToStringConverter() }
            };

            if (Device.RuntimePlatform == Device.Android)
            {
                BackgroundColor = Color.FromRgb(245, 245, 245);
            }

            var rootGrid = new Grid();

            var activityIndicator = new ActivityIndicator
            {
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                IsRunning = true
            };
            activityIndicator.SetBinding(IsVisibleProperty, "IsRefreshing");
            Grid.SetRow(activityIndicator, 0);
            rootGrid.Children.Add(activityIndicator);

            var stackLayout = new StackLayout();

            var raggioGrid = new Grid
            {
                Padding = new Thickness(10, 0, 10, 0)
            };
            raggioGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            raggioGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            raggioGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            raggioGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var raggioLabel = new Label
            {
                Text = (string)new TranslateExtension { Text = "Interventi_RaggioRicerca" }.ProvideValue(null),
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(raggioLabel, 0);
            raggioGrid.Children.Add(raggioLabel);

            var distanzaPicker = new BindablePicker
            {
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(distanzaPicker, 1);
            distanzaPicker.SetBinding(BindablePicker.ItemsSourceProperty, "Distanze");
            distanzaPicker.SetBinding(BindablePicker.SelectedItemProperty, "DistanzaMassima", BindingMode.TwoWay);
            raggioGrid.Children.Add(distanzaPicker);

            var kmLabel = new Label
            {
                Text = "km",
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(kmLabel, 2);
            raggioGrid.Children.Add(kmLabel);

            stackLayout.Children.Add(raggioGrid);

            var messaggioLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14
            };
            messaggioLabel.SetBinding(Label.TextProperty, "MessaggioPerUtente");
            messaggioLabel.SetBinding(IsVisibleProperty, new Binding("Interventi", converter: (IValueConverter)Resources["InverseListToBoolConverter"]));
            stackLayout.Children.Add(messaggioLabel);

            ListInterventi = new ListView(ListViewCachingStrategy.RetainElement)
            {
                StyleId = "ListInterventi",
                SeparatorColor = Color.White,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true
            };
            ListInterventi.SetBinding(ListView.ItemsSourceProperty, "Interventi");
            ListInterventi.SetBinding(ListView.RefreshCommandProperty, "Refresh");
            ListInterventi.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            ListInterventi.ItemTemplate = new DataTemplate(CreateInterventoCell);
            stackLayout.Children.Add(ListInterventi);

            rootGrid.Children.Add(stackLayout);

            Content = rootGrid;
        }
    }
}
