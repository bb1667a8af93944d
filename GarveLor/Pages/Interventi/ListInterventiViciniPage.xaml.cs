/*
 * Builds the nearby-interventions page entirely in code: a search-radius picker, a user message,
 * and a pull-to-refresh list of intervention cards. Every binding resolves against the page's
 * BindingContext, which the code treats as a ListInterventiViciniViewModel. The constructor runs
 * LoadPageContent, which installs the converter dictionary, the layout and the ListInterventi
 * field, and only then hooks taps. Each card is built by CreateInterventoCell as the list's item
 * template. Card converters come through FindResource, which reads the dictionary LoadPageContent
 * installed and falls back to the application's resources. OnAppearing asks the view model to
 * reload each time the page is shown.
 */
using GarveLor.Converters;
using GarveLor.Converters.Interventi;
using GarveLor.Helpers;
using GarveLor.Localization;
using GarveLor.ViewModels.Intereventi;
using GarveLor.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListInterventiViciniPage : ContentPage
    {
        /// <summary>
        /// LoadPageContent runs after InitializeComponent, so its assignments to Resources and
        /// Content replace whatever InitializeComponent set for those two properties.
        /// </summary>
        public ListInterventiViciniPage()
        {
            InitializeComponent();
            // The list is the one built in code, so the tap handler is attached after it.
            LoadPageContent();
            ListInterventi.ItemTapped += Tap;
        }

        /// <summary>
        /// Handles taps on list rows. Operator users forward the tapped item to the view model's
        /// Tap command. For all other users the tap only clears the selection, so no row stays
        /// highlighted and nothing else happens.
        /// </summary>
        void Tap(object sender, ItemTappedEventArgs e)
        {
            // The direct cast below expects the BindingContext to be a
            // ListInterventiViciniViewModel at tap time. OnAppearing instead uses an as-cast with
            // a null check.
            if (App.Utente.IsOperatore)
            {
                ((ListInterventiViciniViewModel)BindingContext).Tap.Execute(e.Item);
            }
            else
            {
                // A null argument returns before the selection is cleared; this check sits only in
                // the non-operator branch.
                if (e == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Reloads the view model's data every time the page becomes visible, including after
        /// returning from another page. The as-cast with ?. makes this a no-op when the
        /// BindingContext is null or of another type.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as ListInterventiViciniViewModel)?.Ricarica();
        }

        private void LoadPageContent()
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

            // Only Android gets the light grey page background; other platforms keep their
            // default.
            if (Device.RuntimePlatform == Device.Android)
            {
                BackgroundColor = Color.FromRgb(245, 245, 245);
            }

            // The root grid has no row definitions, so the activity indicator and the stack layout
            // both sit in its single cell and overlap. The indicator is pinned to the top by
            // VerticalOptions.Start.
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

            // Three columns: an auto-width caption, the picker stretching over the remaining
            // width, and an auto-width unit label.
            var raggioGrid = new Grid
            {
                Padding = new Thickness(10, 0, 10, 0)
            };
            raggioGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            raggioGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            raggioGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            raggioGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Resolves the localized caption once at build time by calling ProvideValue with no
            // service provider, the same way the Translate helper does.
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
            // The picker's choices come from Distanze. The selected value is bound TwoWay to
            // DistanzaMassima, so the user's choice is written back to the view model.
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
            // Shows the view model's message text. Its visibility is derived from the Interventi
            // collection through the InverseListToBoolConverter entry.
            messaggioLabel.SetBinding(Label.TextProperty, "MessaggioPerUtente");
            // This converter is read with the Resources indexer rather than FindResource, so the
            // key must exist in the dictionary assigned above or the lookup fails.
            messaggioLabel.SetBinding(IsVisibleProperty, new Binding("Interventi", converter: (IValueConverter)Resources["InverseListToBoolConverter"]));
            stackLayout.Children.Add(messaggioLabel);

            // RetainElement keeps each generated cell with its item. HasUnevenRows lets cards
            // differ in height, since rows in the card can be hidden and the description can wrap.
            ListInterventi = new ListView(ListViewCachingStrategy.RetainElement)
            {
                StyleId = "ListInterventi",
                SeparatorColor = Color.White,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true
            };
            ListInterventi.SetBinding(ListView.ItemsSourceProperty, "Interventi");
            // Pull-to-refresh executes the view model's Refresh command. IsRefreshing controls
            // both the list's refresh state and the separate activity indicator.
            ListInterventi.SetBinding(ListView.RefreshCommandProperty, "Refresh");
            ListInterventi.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            // The template delegate is called to build a cell, and each intervention item becomes
            // that cell's BindingContext. That is why the bindings in CreateInterventoCell name
            // intervention properties.
            ListInterventi.ItemTemplate = new DataTemplate(CreateInterventoCell);
            stackLayout.Children.Add(ListInterventi);

            rootGrid.Children.Add(stackLayout);

            Content = rootGrid;
        }

        /// <summary>
        /// Builds one intervention card. A white outer layout holds a 2-unit padded border coloured
        /// from EnumPriorita. Inside it a two-column grid puts an 8-wide status colour bar next to
        /// a details column. The details column holds a two-by-two header, address, name, code,
        /// title and description, then optional assignment and technician rows and two date rows.
        /// </summary>
        internal object CreateInterventoCell()
        {
            var viewCell = new ViewCell();

            var cellLayout = new StackLayout
            {
                BackgroundColor = Color.White
            };

            var priorityBorder = new StackLayout
            {
                Padding = new Thickness(2),
                Spacing = 0
            };
            priorityBorder.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("EnumPriorita", converter: (IValueConverter)FindResource("PrioritaToColorConverter"), converterParameter: "0.1"));

            // The status bar is added without Grid.SetColumn, so it lands in the auto-width column
            // 0. Its WidthRequest of 8 sets that column's width.
            var mainGrid = new Grid();
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var statusBar = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 8
            };
            // The same state converter also colours the state text in the header, keeping the bar
            // and the label in step.
            statusBar.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("StatoInterventoEsteso", converter: (IValueConverter)FindResource("StatoInterventoToColorConverter")));
            mainGrid.Children.Add(statusBar);

            var detailsLayout = new StackLayout
            {
                Padding = new Thickness(5, 8, 8, 8),
                Spacing = 0
            };
            Grid.SetColumn(detailsLayout, 1);

            // Header layout: row 0 holds the participant badge on the left and the priority on the
            // right; row 1 holds the distance on the left and the state on the right.
            var headerGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 3)
            };
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var partecipanteFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#FFF176"),
                CornerRadius = 7f,
                HasShadow = false,
                Padding = new Thickness(4, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(partecipanteFrame, 0);
            Grid.SetColumn(partecipanteFrame, 0);
            // The yellow participant badge appears only when the item's IsPartecipante is true.
            partecipanteFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPartecipante"));
            partecipanteFrame.Content = new Label
            {
                Text = Translate("Partecipante"),
                FontSize = 10,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            headerGrid.Children.Add(partecipanteFrame);

            var distanzaLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(distanzaLabel, 1);
            Grid.SetColumn(distanzaLabel, 0);
            distanzaLabel.SetBinding(Label.TextProperty, new Binding("DistanzaInStringa"));
            headerGrid.Children.Add(distanzaLabel);

            var prioritaLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(prioritaLayout, 0);
            Grid.SetColumn(prioritaLayout, 1);
            prioritaLayout.Children.Add(new Label
            {
                Text = Translate("Interventi_Priorita"),
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center
            });
            // A fixed width of 55 with end alignment keeps priority values of different lengths
            // lined up at the card's right edge.
            var prioritaLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                WidthRequest = 55,
                HorizontalTextAlignment = TextAlignment.End
            };
            prioritaLabel.SetBinding(Label.TextColorProperty,
                new Binding("EnumPriorita", converter: (IValueConverter)FindResource("PrioritaToColorConverter")));
            prioritaLabel.SetBinding(Label.TextProperty,
                new Binding("EnumPriorita", converter: (IValueConverter)FindResource("PrioritaToStringConverter")));
            prioritaLayout.Children.Add(prioritaLabel);
            headerGrid.Children.Add(prioritaLayout);

            var statoLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(statoLabel, 1);
            Grid.SetColumn(statoLabel, 1);
            statoLabel.SetBinding(Label.TextColorProperty,
                new Binding("StatoInterventoEsteso", converter: (IValueConverter)FindResource("StatoInterventoToColorConverter")));
            statoLabel.SetBinding(Label.TextProperty,
                new Binding("StatoInterventoEsteso", converter: (IValueConverter)FindResource("StatoInterventoToStringConverter")));
            headerGrid.Children.Add(statoLabel);

            detailsLayout.Children.Add(headerGrid);

            var indirizzoLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };
            indirizzoLabel.SetBinding(Label.TextProperty, new Binding("IndirizzoCompleto"));
            detailsLayout.Children.Add(indirizzoLabel);

            var nomeLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            nomeLabel.SetBinding(Label.TextProperty, new Binding("Nome"));
            detailsLayout.Children.Add(nomeLabel);

            var codiceLabel = new Label
            {
                FontSize = 12
            };
            codiceLabel.SetBinding(Label.TextProperty, new Binding("CodiceIntervento"));
            detailsLayout.Children.Add(codiceLabel);

            var titoloLabel = new Label
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center
            };
            titoloLabel.SetBinding(Label.TextProperty, new Binding("Titolo"));
            detailsLayout.Children.Add(titoloLabel);

            // Long descriptions are capped at six lines and cut at the end, which bounds the card
            // height.
            var descrizioneLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic,
                MaxLines = 6,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            descrizioneLabel.SetBinding(Label.TextProperty, new Binding("Descrizione"));
            detailsLayout.Children.Add(descrizioneLabel);

            var operatoreLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            // The whole assigned-operator row is hidden or shown according to
            // ObjectToBoolConverter applied to OperatoreAssegnato.
            operatoreLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("OperatoreAssegnato", converter: (IValueConverter)FindResource("ObjectToBoolConverter")));
            operatoreLayout.Children.Add(new Label
            {
                Text = Translate("Interventi_AssegnatoA"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            });
            var operatoreLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            operatoreLabel.SetBinding(Label.TextProperty, new Binding("OperatoreAssegnato"));
            operatoreLayout.Children.Add(operatoreLabel);
            detailsLayout.Children.Add(operatoreLayout);

            var tecniciLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            // Row visibility comes from IntToBoolConverter on NumeroTecniciRichiesti with
            // parameter 2. The row reads as caption, current count, the "Su" text, then the
            // required count.
            tecniciLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("NumeroTecniciRichiesti", converter: (IValueConverter)FindResource("IntToBoolConverter"), converterParameter: "2"));
            tecniciLayout.Children.Add(new Label
            {
                Text = Translate("Interventi_TecniciRichiesti"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            });
            var tecniciAttualiLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            tecniciAttualiLabel.SetBinding(Label.TextProperty, new Binding("NumeroTecniciAttuali"));
            tecniciLayout.Children.Add(tecniciAttualiLabel);
            tecniciLayout.Children.Add(new Label
            {
                Text = Translate("Su"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            });
            var tecniciRichiestiLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            tecniciRichiestiLabel.SetBinding(Label.TextProperty, new Binding("NumeroTecniciRichiesti"));
            tecniciLayout.Children.Add(tecniciRichiestiLabel);
            detailsLayout.Children.Add(tecniciLayout);

            // Unlike the operator and technician rows, the planned-date and last-update rows have
            // no visibility binding, so they always take space. Their text comes from
            // Date2ToStringConverter.
            var pianificatoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            pianificatoLayout.Children.Add(new Label
            {
                Text = Translate("Interventi_DataPianificato"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            });
            var pianificatoLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            pianificatoLabel.SetBinding(Label.TextProperty,
                new Binding("DataPianificato", converter: (IValueConverter)FindResource("Date2ToStringConverter")));
            pianificatoLayout.Children.Add(pianificatoLabel);
            detailsLayout.Children.Add(pianificatoLayout);

            var aggiornamentoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            aggiornamentoLayout.Children.Add(new Label
            {
                Text = Translate("Interventi_UltimoAggiornamento"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            });
            var aggiornamentoLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            aggiornamentoLabel.SetBinding(Label.TextProperty,
                new Binding("UltimoAggiornamento", converter: (IValueConverter)FindResource("Date2ToStringConverter")));
            aggiornamentoLayout.Children.Add(aggiornamentoLabel);
            detailsLayout.Children.Add(aggiornamentoLayout);

            mainGrid.Children.Add(detailsLayout);
            priorityBorder.Children.Add(mainGrid);
            cellLayout.Children.Add(priorityBorder);
            viewCell.View = cellLayout;
            return viewCell;
        }

        /// <summary>
        /// Looks up a resource in the page's own dictionary first, then in the application's
        /// resources, and returns null if neither has the key. A null result becomes a Binding with
        /// no converter, which passes the raw property value through. The page dictionary is
        /// assigned in LoadPageContent before the item template is set, so card lookups find the
        /// page's converters first.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Returns the localized string for a key by calling TranslateExtension.ProvideValue
        /// without a service provider and casting the result to string.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
