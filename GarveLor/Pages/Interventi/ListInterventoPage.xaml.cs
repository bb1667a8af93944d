/*
 * Builds in code a list page of interventions whose data and commands come from a
 * ListInterventoViewModel set as BindingContext from outside. InitializeComponent fills the page
 * resource dictionary with converters, builds the layout and binds it by property name to the view
 * model, and LoadInterventoTemplate builds each row on demand, fetching its converters through
 * GetConverter. The constructor must run InitializeComponent before hooking the tap handler, and
 * every appearance of the page asks the view model to reload. Taps go to the view model's Tap
 * command only for operator users; for anyone else they just clear the selection.
 */
using System.Diagnostics;
using GarveLor.Converters;
using GarveLor.Converters.Interventi;
using GarveLor.Localization;
using GarveLor.ViewModels.Intereventi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    /// <summary>
    /// Classe che mostra un elenco di Interventi in base al ViewModel passato in inizializzazione
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListInterventoPage : ContentPage
    {
        /// <summary>
        /// Both controls are created in InitializeComponent, so they are null until it has run.
        /// </summary>
        private SearchBar EntryRicerca;
        private ListView ListInterventi;
        public ToolbarItem SwapVisualizzazioneBtn { get; set; }
        public ToolbarItem ApriCalendarioBtn { get; set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public ListInterventoPage()
        {
            // Measures construction time and writes it to the debug output; it does not change
            // behaviour.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

            Debug.WriteLine("ListInterventoPage1139:" + sw.Elapsed.TotalSeconds);
            InitializeComponent();

            Debug.WriteLine("ListInterventoPage1142:" + sw.Elapsed.TotalSeconds);
            // Must follow InitializeComponent, which is where ListInterventi is created;
            // subscribing earlier would dereference null.
            ListInterventi.ItemTapped += Tap;
        }

        /// <summary>
        /// For operators the tapped item goes to the view model command, and the cast throws if
        /// BindingContext is not a ListInterventoViewModel. For other users the selection is reset
        /// to null, so the row does not stay highlighted and tapping it again raises the event
        /// again.
        /// </summary>
        void Tap(object sender, ItemTappedEventArgs e)
        {
            if(App.Utente.IsOperatore)
                ((ListInterventoViewModel)BindingContext).Tap.Execute(e.Item);
            else
            {
                if (e == null) return;

                ((ListView)sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Reloads on every appearance, including returns from pages pushed on top. The
        /// null-conditional cast makes this a no-op while BindingContext is unset or of another
        /// type.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            (BindingContext as ListInterventoViewModel)?.Ricarica();
        }

        /// <summary>
        /// Three converters are kept in locals because they are both registered as resources and
        /// passed straight to bindings, so the same instance serves both uses. The grid has no row
        /// definitions, so the activity indicator, the message label and the search-and-list stack
        /// all share one cell and overlap. Which of them shows depends on IsRefreshing and on
        /// Interventi read through different converters. On Android the page background is RGB
        /// 245,245,245; other platforms keep the default colour. Resources are set before the item
        /// template is assigned, so GetConverter finds them when rows are built.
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
                Placeholder = (string)new TranslateExtension { Text = "Interventi_Cerca" }.ProvideValue(null)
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

        /// <summary>
        /// Called by the DataTemplate whenever the list needs a new cell. It returns a ViewCell: a
        /// two-column grid with an 8-unit coloured stripe in the auto-width column and the details
        /// in the star column, framed by a 2-unit padded border.
        /// </summary>
        private object LoadInterventoTemplate()
        {
            var stripe = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 8
            };
            // The stripe and the state label further down run StatoInterventoEsteso through the
            // same converter, so the stripe matches the state text colour.
            stripe.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("StatoInterventoEsteso", converter: GetConverter("StatoInterventoToColorConverter")));

            var partecipanteLabel = CreateLabel(10);
            partecipanteLabel.Text = Translate("Partecipante");
            partecipanteLabel.LineBreakMode = LineBreakMode.WordWrap;

            var partecipanteFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#FFF176"),
                CornerRadius = 7,
                HasShadow = false,
                Padding = new Thickness(4, 0),
                HorizontalOptions = LayoutOptions.Start,
                Content = partecipanteLabel
            };
            // The yellow badge shows only while IsPartecipante is true.
            partecipanteFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPartecipante"));

            var codiceLabel = CreateLabel(14);
            codiceLabel.SetBinding(Label.TextProperty, new Binding("CodiceIntervento"));
            // Header grid cells: badge at row 0 column 0, code at row 1 column 0, priority at row
            // 0 column 1 and state at row 1 column 1.
            Grid.SetRow(codiceLabel, 1);

            var prioritaCaption = CreateLabel(14);
            prioritaCaption.Text = Translate("Interventi_Priorita");

            var prioritaLabel = CreateLabel(14);
            prioritaLabel.FontAttributes = FontAttributes.Bold;
            // A fixed 55-unit width with right alignment lines the priority values up from row to
            // row, whatever their length.
            prioritaLabel.WidthRequest = 55;
            prioritaLabel.HorizontalTextAlignment = TextAlignment.End;
            prioritaLabel.SetBinding(Label.TextColorProperty,
                new Binding("EnumPriorita", converter: GetConverter("PrioritaToColorConverter")));
            prioritaLabel.SetBinding(Label.TextProperty,
                new Binding("EnumPriorita", converter: GetConverter("PrioritaToStringConverter")));

            var prioritaLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.End,
                Children = { prioritaCaption, prioritaLabel }
            };
            Grid.SetColumn(prioritaLayout, 1);

            var statoLabel = CreateLabel(12);
            statoLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            statoLabel.SetBinding(Label.TextColorProperty,
                new Binding("StatoInterventoEsteso", converter: GetConverter("StatoInterventoToColorConverter")));
            statoLabel.SetBinding(Label.TextProperty,
                new Binding("StatoInterventoEsteso", converter: GetConverter("StatoInterventoToStringConverter")));
            Grid.SetRow(statoLabel, 1);
            Grid.SetColumn(statoLabel, 1);

            var headerGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 3),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            headerGrid.Children.Add(partecipanteFrame);
            headerGrid.Children.Add(codiceLabel);
            headerGrid.Children.Add(prioritaLayout);
            headerGrid.Children.Add(statoLabel);

            var nomeLabel = CreateLabel(14);
            nomeLabel.SetBinding(Label.TextProperty, new Binding("Nome"));

            var titoloLabel = CreateLabel(16);
            titoloLabel.SetBinding(Label.TextProperty, new Binding("Titolo"));

            // Long descriptions stop at six lines and end with an ellipsis, which bounds the row
            // height even with HasUnevenRows enabled.
            var descrizioneLabel = CreateLabel(12);
            descrizioneLabel.FontAttributes = FontAttributes.Italic;
            descrizioneLabel.MaxLines = 6;
            descrizioneLabel.LineBreakMode = LineBreakMode.TailTruncation;
            descrizioneLabel.SetBinding(Label.TextProperty, new Binding("Descrizione"));

            var assegnatoCaption = CreateLabel(12);
            assegnatoCaption.Text = Translate("Interventi_AssegnatoA");

            var assegnatoLabel = CreateLabel(12);
            assegnatoLabel.SetBinding(Label.TextProperty, new Binding("OperatoreAssegnato"));

            var assegnatoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { assegnatoCaption, assegnatoLabel }
            };
            // Hides the whole assigned-to line, caption included, according to the converter's
            // result for OperatoreAssegnato.
            assegnatoLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("OperatoreAssegnato", converter: GetConverter("ObjectToBoolConverter")));

            var tecniciCaption = CreateLabel(12);
            tecniciCaption.Text = Translate("Interventi_TecniciRichiesti");

            var tecniciAttualiLabel = CreateLabel(12);
            tecniciAttualiLabel.SetBinding(Label.TextProperty, new Binding("NumeroTecniciAttuali"));

            var suLabel = CreateLabel(12);
            suLabel.Text = Translate("Su");

            var tecniciRichiestiLabel = CreateLabel(12);
            tecniciRichiestiLabel.SetBinding(Label.TextProperty, new Binding("NumeroTecniciRichiesti"));

            var tecniciLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { tecniciCaption, tecniciAttualiLabel, suLabel, tecniciRichiestiLabel }
            };
            // Visibility of the technicians line comes from IntToBoolConverter applied to
            // NumeroTecniciRichiesti with the string parameter "2", so what it shows depends on
            // how that converter reads the parameter.
            tecniciLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("NumeroTecniciRichiesti", converter: GetConverter("IntToBoolConverter"), converterParameter: "2"));

            var indirizzoLabel = CreateLabel(12);
            indirizzoLabel.SetBinding(Label.TextProperty, new Binding("IndirizzoCompleto"));

            var pianificatoCaption = CreateLabel(12);
            pianificatoCaption.Text = Translate("Interventi_DataPianificato");

            var pianificatoLabel = CreateLabel(12);
            pianificatoLabel.SetBinding(Label.TextProperty,
                new Binding("DataPianificato", converter: GetConverter("Date2ToStringConverter")));

            var pianificatoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { pianificatoCaption, pianificatoLabel }
            };

            var aggiornamentoCaption = CreateLabel(12);
            aggiornamentoCaption.Text = Translate("Interventi_UltimoAggiornamento");

            var aggiornamentoLabel = CreateLabel(12);
            aggiornamentoLabel.SetBinding(Label.TextProperty,
                new Binding("UltimoAggiornamento", converter: GetConverter("Date2ToStringConverter")));

            var aggiornamentoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { aggiornamentoCaption, aggiornamentoLabel }
            };

            var detailLayout = new StackLayout
            {
                Padding = new Thickness(5, 8, 8, 8),
                Spacing = 0,
                Children =
                {
                    headerGrid,
                    nomeLabel,
                    titoloLabel,
                    descrizioneLabel,
                    assegnatoLayout,
                    tecniciLayout,
                    indirizzoLabel,
                    pianificatoLayout,
                    aggiornamentoLayout
                }
            };
            Grid.SetColumn(detailLayout, 1);

            var rowGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            rowGrid.Children.Add(stripe);
            rowGrid.Children.Add(detailLayout);

            var borderLayout = new StackLayout
            {
                Padding = new Thickness(2),
                Spacing = 0,
                Children = { rowGrid }
            };
            // The outer layout's 2-unit padding leaves this background visible as a border around
            // the row. It uses the same priority colour converter as the priority text, but with
            // the parameter "0.1".
            borderLayout.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("EnumPriorita", converter: GetConverter("PrioritaToColorConverter"), converterParameter: "0.1"));

            // The white root gives the row its background, since the inner grid sets none of its
            // own.
            var rootLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Children = { borderLayout }
            };

            return new ViewCell
            {
                View = rootLayout
            };
        }

        /// <summary>
        /// Shared label defaults: only the font size varies, and text is always centred vertically.
        /// </summary>
        private static Label CreateLabel(double fontSize)
        {
            return new Label
            {
                FontSize = fontSize,
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// Calls the markup extension directly with no service provider. The explicit cast throws
        /// if it returns a non-string value.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// The page dictionary is searched first, and every key the template uses is registered
        /// there in InitializeComponent. For example, "PrioritaToColorConverter" resolves locally
        /// and the application dictionary is never read for it. Only a key missing here falls
        /// through to Application.Current.Resources, where it must exist.
        /// </summary>
        private IValueConverter GetConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (IValueConverter)value;
            return (IValueConverter)Application.Current.Resources[key];
        }
    }
}
