// Stands in for the phone's touch screen (and its GPS) for a user at the console: a line that
// starts with ':' acts on the visible page (reads it, types, taps) as a finger would, so the app's
// own handlers and bindings run; any other line answers the open dialog (Android.Headless.Ui).
//   :vedi                 the page: title, toolbar, tabs, the view model's values and commands, the
//                         page's input views and tappable views by name, the rows (numbered) of its
//                         lists, suggestions and appointments
//   :scrivi <campo> <testo>   types into the field bound to the view model's property
//   :esegui <comando> [n]     taps the button bound to the view model's command (with row n)
//   :imposta <nome> <valore>  sets a named view: text, si/no, a picker's item (text or number),
//                             a date (dd/MM/yyyy), a time (HH:mm); <n>.<nome> for a view of row n
//   :premi <nome>         taps a toolbar item, a button or a tappable view; <n>.<nome> for row n
//                         (a row's swipe item too)
//   :tocca <n>            taps row n: a list row, a suggestion, an appointment
//   :fine                 scrolls the page's lists to their last row
//   :firma x,y x,y …      draws one stroke on the signature pad
//   :posizione <lat> <lon>    the device's GPS gets a fix
//   :scheda <n>           opens tab n          :menu <voce>   picks a menu entry
//   :indietro             goes back
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Headless;
using DevExpress.XamarinForms.Scheduler;
using dotMorten.Xamarin.Forms;
using GarveLor.Pages.Menu;
using SignaturePad.Forms;
using Xamarin.Forms;

internal static class Schermo
{
    private static readonly List<(Element Lista, object Riga)> _righe = new List<(Element, object)>();
    private static readonly Dictionary<object, View> _visteRighe = new Dictionary<object, View>();
    private static Page _paginaRighe;
    private static readonly CultureInfo _italiano = new CultureInfo("it-IT");
    private static readonly MethodInfo _getContext = typeof(BindableObject).GetMethod("GetContext", BindingFlags.NonPublic | BindingFlags.Instance);

    public static Task LeggiAsync() => Task.Factory.StartNew(() =>
    {
        string riga;
        while ((riga = Console.In.ReadLine()) != null)
        {
            if (!riga.StartsWith(":"))
            {
                Ui.QueueAnswers(riga);
                continue;
            }
            var parti = riga.Substring(1).Trim().Split(new[] { ' ' }, 3);
            Ui.RunAsync(() => Agisci(parti)).ContinueWith(t => Ui.Print("    " + t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }
    }, TaskCreationOptions.LongRunning);

    private static void Agisci(string[] parti)
    {
        var pagina = Ui.VisiblePage;
        object vm = pagina.BindingContext;
        switch (parti[0])
        {
            case "vedi":
                Vedi(pagina);
                break;
            case "scrivi":
                var proprieta = vm.GetType().GetProperty(parti[1]);
                var tipo = Nullable.GetUnderlyingType(proprieta.PropertyType) ?? proprieta.PropertyType;
                proprieta.SetValue(vm, Convert.ChangeType(parti.Length > 2 ? parti[2] : "", tipo));
                break;
            case "esegui":
                var comando = (ICommand)vm.GetType().GetProperty(parti[1]).GetValue(vm);
                var parametro = parti.Length > 2 ? Riga(pagina, parti[2]).Riga : null;
                if (!comando.CanExecute(parametro))
                    throw new InvalidOperationException(parti[1] + " non si può eseguire ora");
                comando.Execute(parametro);
                break;
            case "imposta":
                Imposta(Trova(pagina, parti[1], false), parti.Length > 2 ? parti[2] : "");
                break;
            case "premi":
                Premi(Trova(pagina, string.Join(" ", parti.Skip(1)), true));
                break;
            case "tocca":
                Tocca(Riga(pagina, parti[1]));
                break;
            case "fine":
                foreach (var lista in Discendenti(pagina).OfType<ListView>().Where(l => Righe(l).Any()))
                    lista.SendCellAppearing(((ITemplatedItemsView<Cell>)lista).TemplatedItems[Righe(lista).Count() - 1]);
                break;
            case "firma":
                var punti = string.Join(" ", parti.Skip(1)).Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split(',')).Select(p => new Point(double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture)));
                Discendenti(pagina).OfType<SignaturePadView>().First().DrawStroke(punti);
                break;
            case "posizione":
                DeviceState.SetLocation("gps", double.Parse(parti[1], CultureInfo.InvariantCulture), double.Parse(parti[2], CultureInfo.InvariantCulture));
                break;
            case "scheda":
                var schede = (TabbedPage)pagina.Parent;
                schede.CurrentPage = schede.Children[int.Parse(parti[1]) - 1];
                break;
            case "menu":
                var menu = ((MasterDetailPage)Application.Current.MainPage).Master.FindByName<ListView>("ListViewMenu");
                menu.SelectedItem = ((IEnumerable<HomeMenuItem>)menu.ItemsSource).First(v => string.Equals(v.Title, parti[1] + (parti.Length > 2 ? " " + parti[2] : ""), StringComparison.OrdinalIgnoreCase));
                break;
            case "indietro":
                pagina.Navigation.PopAsync();
                break;
            default:
                Ui.Print("    :vedi  :scrivi <campo> <testo>  :esegui <comando> [n]  :imposta [n.]<nome> <valore>  :premi [n.]<nome>  :tocca <n>  :fine");
                Ui.Print("    :firma x,y x,y …  :posizione <lat> <lon>  :scheda <n>  :menu <voce>  :indietro");
                break;
        }
    }

    private static void Vedi(Page pagina)
    {
        Ui.Print($"== {pagina.GetType().Name} \"{pagina.Title}\"");
        if (pagina.Parent is TabbedPage schede)
            Ui.Print("   schede: " + string.Join("  ", schede.Children.Select((s, i) => $"[{i + 1}] {Nome(s.Title, s.GetType().Name)}")));
        if (Barra(pagina).Any())
            Ui.Print("   toolbar: " + string.Join("  ", Barra(pagina).Select(t => Nomi(t).First())));
        if (Application.Current.MainPage is MasterDetailPage radice && radice.Master.FindByName<ListView>("ListViewMenu") is ListView menu)
            Ui.Print("   menu: " + string.Join(", ", ((IEnumerable<HomeMenuItem>)menu.ItemsSource).Select(v => v.Title)));
        var vm = pagina.BindingContext;
        if (vm != null)
            foreach (var p in vm.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                object valore = p.GetValue(vm);
                if (valore is ICommand c)
                    Ui.Print($"   [{p.Name}]" + (Eseguibile(c) ? "" : " (non ora)"));
                else if (valore is string || valore is ValueType)
                    Ui.Print($"   {p.Name} = {valore}");
            }
        foreach (var controllo in Controlli(pagina))
            Ui.Print($"   <{Nomi(controllo).First()}> {controllo.GetType().Name}{Valore(controllo)}" + (controllo is VisualElement v && !v.IsEnabled ? " (non ora)" : ""));
        _righe.Clear();
        _visteRighe.Clear();
        _paginaRighe = pagina;
        foreach (var lista in Discendenti(pagina).Where(e => (e is ItemsView<Cell> || e is ItemsView || e is AutoSuggestBox || e is DayView) && Visibile(e, pagina)))
            foreach (var riga in Righe(lista))
            {
                _righe.Add((lista, riga));
                var vista = VistaRiga(lista, riga);
                var controlli = vista == null ? "" : string.Concat(Controlli(vista).Select(c => $"  <{Nomi(c).First()}{Valore(c)}>"));
                Ui.Print($"   {_righe.Count}. {(lista is DayView giorni ? Appuntamento(giorni, riga) : Descrivi(riga))}{controlli}");
            }
    }

    private static string Nome(string testo, object altrimenti) => string.IsNullOrEmpty(testo) ? altrimenti?.ToString() : testo;

    private static IEnumerable<Element> Discendenti(Element elemento)
    {
        var figli = ((IElementController)elemento).LogicalChildren.AsEnumerable();
        if (elemento is SwipeView scorrimento)
            figli = figli.Concat(new[] { scorrimento.LeftItems, scorrimento.RightItems, scorrimento.TopItems, scorrimento.BottomItems }.SelectMany(v => v).OfType<Element>());
        foreach (var figlio in figli)
        {
            yield return figlio;
            foreach (var discendente in Discendenti(figlio))
                yield return discendente;
        }
    }

    /// <summary>Row n of the visible page, as its last :vedi numbered it.</summary>
    private static (Element Lista, object Riga) Riga(Page pagina, string numero)
    {
        if (pagina != _paginaRighe)
            throw new InvalidOperationException("le righe sono di un'altra pagina: prima :vedi");
        return _righe[int.Parse(numero) - 1];
    }

    /// <summary>The toolbar: the items of the page and of the pages holding it.</summary>
    private static IEnumerable<ToolbarItem> Barra(Page pagina)
    {
        for (Element e = pagina; e is Page p; e = p.Parent)
            foreach (var voce in p.ToolbarItems)
                yield return voce;
    }

    /// <summary>The views a finger can set or tap, outside the lists' rows; hidden ones left out.</summary>
    private static IEnumerable<Element> Controlli(Element radice) => new[] { radice }.Concat(Discendenti(radice)).Where(e =>
        (e is InputView || e is Switch || e is CheckBox || e is Picker || e is DatePicker || e is TimePicker || e is AutoSuggestBox
            || e is Button || e is SwipeItem || e is SignaturePadView || e is DayView || e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
        && Visibile(e, radice) && !Antenati(e, radice).Any(a => a is ListView || a is ItemsView));

    private static IEnumerable<Element> Antenati(Element e, Element radice)
    {
        for (; e != null && e != radice; e = e.Parent)
            yield return e;
    }

    private static bool Visibile(Element e, Element radice) => !Antenati(e, radice).Any(a => a is VisualElement v && !v.IsVisible || a is SwipeItem s && !s.IsVisible);

    /// <summary>A view's names: its x:Name, the view-model path its value or command is bound to, its text.</summary>
    private static IEnumerable<string> Nomi(Element e)
    {
        if (!string.IsNullOrEmpty(e.StyleId))
            yield return e.StyleId;
        var proprieta = e switch
        {
            InputView _ => InputView.TextProperty,
            Switch _ => Switch.IsToggledProperty,
            CheckBox _ => CheckBox.IsCheckedProperty,
            Picker _ => Picker.SelectedItemProperty,
            DatePicker _ => DatePicker.DateProperty,
            TimePicker _ => TimePicker.TimeProperty,
            AutoSuggestBox _ => AutoSuggestBox.TextProperty,
            Button _ => Button.CommandProperty,
            MenuItem _ => MenuItem.CommandProperty,
            _ => null,
        };
        if (proprieta != null && Percorso(e, proprieta) is string percorso)
            yield return percorso;
        var tocco = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
        if (tocco != null && Percorso(tocco, TapGestureRecognizer.CommandProperty) is string comando)
            yield return comando;
        var testo = e switch
        {
            Button b => b.Text,
            MenuItem m => Nome(m.Text, Path.GetFileNameWithoutExtension((m.IconImageSource as FileImageSource)?.File)),
            _ => Discendenti(e).OfType<Label>().Select(l => l.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t)),
        };
        if (!string.IsNullOrEmpty(testo))
            yield return testo;
        yield return e.GetType().Name;
    }

    private static string Percorso(BindableObject oggetto, BindableProperty proprieta)
    {
        var contesto = _getContext.Invoke(oggetto, new object[] { proprieta });
        return (contesto?.GetType().GetField("Binding").GetValue(contesto) as Binding)?.Path;
    }

    private static string Valore(Element e) => e switch
    {
        InputView i => " = " + i.Text,
        AutoSuggestBox a => " = " + a.Text,
        Switch s => " = " + (s.IsToggled ? "si" : "no"),
        CheckBox c => " = " + (c.IsChecked ? "si" : "no"),
        Picker p => $" = {(p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : "")}   ({string.Join(", ", p.Items.Select((v, i) => $"{i + 1} {v}"))})",
        DatePicker d => " = " + d.Date.ToString("dd/MM/yyyy"),
        TimePicker t => " = " + t.Time.ToString(@"hh\:mm"),
        Button b => $" \"{b.Text}\"",
        DayView g => $" = {g.Days.First():dd/MM/yyyy} - {g.Days.Last():dd/MM/yyyy}",
        _ => "",
    };

    private static bool Eseguibile(ICommand comando)
    {
        try
        {
            return comando.CanExecute(null);
        }
        catch (Exception)
        {
            return true;
        }
    }

    /// <summary>The toolbar item or the view that a name (row n's with "n.") stands for.</summary>
    private static Element Trova(Page pagina, string nome, bool ancheBarra)
    {
        var riga = Regex.Match(nome, @"^(\d+)\.(.+)$");
        IEnumerable<Element> candidati;
        if (riga.Success)
        {
            var (lista, voce) = Riga(pagina, riga.Groups[1].Value);
            candidati = Controlli(VistaRiga(lista, voce) ?? throw new InvalidOperationException("la riga non ha viste"));
            nome = riga.Groups[2].Value;
        }
        else
        {
            candidati = (ancheBarra ? Barra(pagina).Cast<Element>() : Enumerable.Empty<Element>()).Concat(Controlli(pagina));
        }
        return candidati.FirstOrDefault(c => Nomi(c).Contains(nome, StringComparer.OrdinalIgnoreCase))
            ?? throw new InvalidOperationException("nessuna vista " + nome);
    }

    private static void Imposta(Element vista, string valore)
    {
        switch (vista)
        {
            case InputView i:
                i.Text = valore;
                break;
            case AutoSuggestBox a:
                a.TypeText(valore);
                break;
            case Switch s:
                s.IsToggled = Si(valore);
                break;
            case CheckBox c:
                c.IsChecked = Si(valore);
                break;
            case Picker p:
                int indice = p.Items.ToList().FindIndex(v => string.Equals(v, valore, StringComparison.OrdinalIgnoreCase));
                p.SelectedIndex = indice >= 0 ? indice : int.Parse(valore) - 1;
                break;
            case DatePicker d:
                d.Date = DateTime.Parse(valore, _italiano);
                break;
            case TimePicker t:
                t.Time = TimeSpan.Parse(valore, CultureInfo.InvariantCulture);
                break;
            default:
                throw new InvalidOperationException(vista.GetType().Name + " non si imposta");
        }
    }

    private static bool Si(string valore) => new[] { "si", "sì", "s", "y", "yes", "true", "1" }.Contains(valore.Trim().ToLowerInvariant());

    private static void Premi(Element vista)
    {
        switch (vista)
        {
            case SwipeItem s:
                s.OnInvoked();
                break;
            case MenuItem m:
                ((IMenuItemController)m).Activate();
                break;
            case Button b:
                ((IButtonController)b).SendClicked();
                break;
            case View v when v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tocco:
                tocco.SendTapped(v);
                break;
            default:
                throw new InvalidOperationException(vista.GetType().Name + " non si preme");
        }
    }

    /// <summary>The rows a list shows: its items, a box's suggestions, the appointments of the days shown.</summary>
    private static IEnumerable<object> Righe(Element lista)
    {
        switch (lista)
        {
            case ListView l:
                return (l.ItemsSource ?? new object[0]).Cast<object>();
            case ItemsView v:
                return (v.ItemsSource ?? new object[0]).Cast<object>();
            case AutoSuggestBox a:
                return (a.ItemsSource ?? new object[0]).Cast<object>();
            case DayView d when d.DataStorage?.DataSource?.AppointmentsSource is IEnumerable appuntamenti:
                return appuntamenti.Cast<object>().Where(a => d.Days.Contains(((DateTime)Campo(a, d.DataStorage.DataSource.AppointmentMappings.Start)).Date));
            default:
                return new object[0];
        }
    }

    /// <summary>The views of a row: a ListView's cell, a CollectionView's item built from its template.</summary>
    private static View VistaRiga(Element lista, object riga)
    {
        if (lista is ListView l)
        {
            var indice = Righe(l).ToList().IndexOf(riga);
            return (((ITemplatedItemsView<Cell>)l).TemplatedItems[indice] as ViewCell)?.View;
        }
        if (!(lista is ItemsView v) || v.ItemTemplate == null)
            return null;
        if (!_visteRighe.TryGetValue(riga, out var vista))
        {
            var modello = v.ItemTemplate is DataTemplateSelector selettore ? selettore.SelectTemplate(riga, v) : v.ItemTemplate;
            vista = (View)modello.CreateContent();
            vista.BindingContext = riga;
            vista.Parent = v;
            _visteRighe[riga] = vista;
        }
        return vista;
    }

    private static void Tocca((Element Lista, object Riga) voce)
    {
        switch (voce.Lista)
        {
            case ListView lista:
                ((IListViewController)lista).NotifyRowTapped(Righe(lista).ToList().IndexOf(voce.Riga), null);
                break;
            case ItemsView v:
                Premi(Controlli(VistaRiga(v, voce.Riga)).OfType<View>().First(e => e.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
                break;
            case AutoSuggestBox casella:
                casella.ChooseSuggestion(voce.Riga);
                break;
            case DayView giorni:
                giorni.TapAppointment(Campo(voce.Riga, giorni.DataStorage.DataSource.AppointmentMappings.Id));
                break;
        }
    }

    private static object Campo(object appuntamento, string nome) => appuntamento.GetType().GetProperty(nome).GetValue(appuntamento);

    private static string Appuntamento(DayView giorni, object appuntamento)
    {
        var mappa = giorni.DataStorage.DataSource.AppointmentMappings;
        return $"{Campo(appuntamento, mappa.Start):dd/MM HH:mm}-{Campo(appuntamento, mappa.End):HH:mm} {Campo(appuntamento, mappa.Subject)}";
    }

    /// <summary>The row's text, or its first text values when it has no text of its own.</summary>
    private static string Descrivi(object riga)
    {
        string testo = riga?.ToString();
        if (riga == null || testo != riga.GetType().ToString())
            return testo;
        return string.Join(" | ", riga.GetType().GetProperties()
            .Where(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
            .Select(p => p.GetValue(riga) as string).Where(s => !string.IsNullOrEmpty(s)).Take(4));
    }
}
