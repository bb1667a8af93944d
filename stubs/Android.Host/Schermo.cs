// Stands in for the phone's touch screen for a user at the console: a line that starts with ':'
// acts on the visible page (reads it, types into a field, taps), any other line answers the open
// dialog (Android.Headless.Ui).
//   :vedi                 the page: title, toolbar, tabs, the view model's values, the list rows (numbered)
//   :scrivi <campo> <testo>   types into the field bound to the view model's property
//   :esegui <comando> [n]     taps the button bound to the view model's command (with row n)
//   :tocca <n>            taps row n of the page's list
//   :scheda <n>           opens tab n          :menu <voce>   picks a menu entry
//   :indietro             goes back
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Headless;
using GarveLor.Pages.Menu;
using Xamarin.Forms;

internal static class Schermo
{
    private static readonly List<(ListView Lista, object Riga)> _righe = new List<(ListView, object)>();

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
                comando.Execute(parti.Length > 2 ? _righe[int.Parse(parti[2]) - 1].Riga : null);
                break;
            case "tocca":
                var (lista, riga) = _righe[int.Parse(parti[1]) - 1];
                var indice = ((IEnumerable)lista.ItemsSource).Cast<object>().ToList().IndexOf(riga);
                ((IListViewController)lista).NotifyRowTapped(indice, null);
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
                Ui.Print("    :vedi  :scrivi <campo> <testo>  :esegui <comando> [n]  :tocca <n>  :scheda <n>  :menu <voce>  :indietro");
                break;
        }
    }

    private static void Vedi(Page pagina)
    {
        Ui.Print($"== {pagina.GetType().Name} \"{pagina.Title}\"");
        if (pagina.Parent is TabbedPage schede)
            Ui.Print("   schede: " + string.Join("  ", schede.Children.Select((s, i) => $"[{i + 1}] {Nome(s.Title, s.GetType().Name)}")));
        if (pagina.ToolbarItems.Any())
            Ui.Print("   toolbar: " + string.Join("  ", pagina.ToolbarItems.Select(t => Nome(t.Text, (t.IconImageSource as FileImageSource)?.File))));
        if (Application.Current.MainPage is MasterDetailPage radice && radice.Master.FindByName<ListView>("ListViewMenu") is ListView menu)
            Ui.Print("   menu: " + string.Join(", ", ((IEnumerable<HomeMenuItem>)menu.ItemsSource).Select(v => v.Title)));
        var vm = pagina.BindingContext;
        if (vm != null)
            foreach (var p in vm.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                object valore = p.GetValue(vm);
                if (valore is ICommand)
                    Ui.Print($"   [{p.Name}]");
                else if (valore is string || valore is ValueType)
                    Ui.Print($"   {p.Name} = {valore}");
            }
        _righe.Clear();
        foreach (var lista in Discendenti(pagina).OfType<ListView>().Where(l => l.ItemsSource != null))
            foreach (var riga in (IEnumerable)lista.ItemsSource)
            {
                _righe.Add((lista, riga));
                Ui.Print($"   {_righe.Count}. {Descrivi(riga)}");
            }
    }

    private static string Nome(string testo, object altrimenti) => string.IsNullOrEmpty(testo) ? altrimenti?.ToString() : testo;

    private static IEnumerable<Element> Discendenti(Element elemento)
    {
        foreach (var figlio in ((IElementController)elemento).LogicalChildren)
        {
            yield return figlio;
            foreach (var discendente in Discendenti(figlio))
                yield return discendente;
        }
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
