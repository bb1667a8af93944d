// The screen and the UI ("main") thread of the headless Android device (no Android API): one
// dedicated thread with a SynchronizationContext runs everything posted to it, as Android's main
// looper does; pages shown, dialogs, toasts and what the system does are printed and logged;
// dialogs are answered from queued answers or, when the host reads it, standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Android.Headless
{
    /// <summary>
    /// Test-facing screen and UI thread.
    /// <list type="bullet">
    /// <item>RunAsync(action/func/async func): runs on the UI thread, completes with its result.</item>
    /// <item>VisiblePage: the page the user sees (top modal, else MainPage, down through
    /// NavigationPage/TabbedPage current page and FlyoutPage detail, or flyout while presented).</item>
    /// <item>QueueAnswers("…"): answers for the next dialogs, in order. An answer is a button's
    /// text or number, y/n (first button / second button) except for action sheets, any line for
    /// a one-button alert; for a prompt the text typed, or &lt;cancel&gt;.</item>
    /// <item>Log (every printed line), PagesShown, Dialogs (each with Answer once answered),
    /// Toasts, Errors (exceptions no code caught on the UI thread).</item>
    /// <item>WaitUntilAsync(condition): polls the condition on the UI thread.</item>
    /// </list>
    /// </summary>
    public static class Ui
    {
        private static readonly UiThread _thread = new UiThread();
        private static readonly object _lock = new object();
        private static readonly List<string> _log = new List<string>();
        private static readonly List<Page> _pagine = new List<Page>();
        private static readonly List<Dialog> _dialoghi = new List<Dialog>();
        private static readonly List<string> _toast = new List<string>();
        private static readonly List<Exception> _errori = new List<Exception>();
        private static Channel<string> _risposte = Channel.CreateUnbounded<string>();

        public static bool IsUiThread => _thread.IsCurrent;

        public static Page VisiblePage => Xamarin.Forms.Platform.Android.PageLifecycle.VisiblePage;

        public static IReadOnlyList<string> Log => Copia(_log);
        public static IReadOnlyList<Page> PagesShown => Copia(_pagine);
        public static IReadOnlyList<Dialog> Dialogs => Copia(_dialoghi);
        public static IReadOnlyList<string> Toasts => Copia(_toast);
        public static IReadOnlyList<Exception> Errors => Copia(_errori);

        public static void Post(Action action) => _thread.Post(_ => action(), null);

        public static Task<T> RunAsync<T>(Func<Task<T>> func)
        {
            var esito = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(async () =>
            {
                try
                {
                    esito.SetResult(await func());
                }
                catch (Exception e)
                {
                    esito.SetException(e);
                }
            });
            return esito.Task;
        }

        public static Task RunAsync(Func<Task> func) => RunAsync(async () =>
        {
            await func();
            return true;
        });

        public static Task<T> RunAsync<T>(Func<T> func) => RunAsync(() => Task.FromResult(func()));

        public static Task RunAsync(Action action) => RunAsync(() =>
        {
            action();
            return true;
        });

        public static async Task WaitUntilAsync(Func<bool> condition, TimeSpan? timeout = null)
        {
            var limite = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (!await RunAsync(condition))
            {
                if (DateTime.UtcNow > limite)
                    throw new TimeoutException("Condition not met. Last lines:\n" + string.Join("\n", Log.TakeLast(10)));
                await Task.Delay(20);
            }
        }

        public static void QueueAnswers(params string[] answers)
        {
            foreach (var risposta in answers)
                _risposte.Writer.TryWrite(risposta);
        }

        /// <summary>
        /// Clears the logs and the queued answers (not the app or the pages); a dialog still open
        /// from before waits on the old answers, so it takes none of the new ones.
        /// </summary>
        public static void Reset()
        {
            lock (_lock)
            {
                _log.Clear();
                _pagine.Clear();
                _dialoghi.Clear();
                _toast.Clear();
                _errori.Clear();
                _risposte = Channel.CreateUnbounded<string>();
            }
        }

        /// <summary>Prints a line on the console and adds it to Log.</summary>
        public static void Print(string line)
        {
            lock (_lock)
            {
                _log.Add(line);
                Console.WriteLine(line);
            }
        }

        internal static void PageShown(Page page)
        {
            lock (_lock)
                _pagine.Add(page);
            Print($"[page] {page.GetType().Name} \"{page.Title}\"");
        }

        internal static void Toast(string testo)
        {
            lock (_lock)
                _toast.Add(testo);
            Print("[toast] " + testo);
        }

        /// <summary>
        /// Shows a dialog with buttons and waits for an answer that picks one; returns its index.
        /// With <paramref name="siNo"/>, y/yes/s/si press the first button and n/no the second.
        /// </summary>
        internal static async Task<int> AskChoice(string kind, string title, string message, IReadOnlyList<string> choices, bool siNo = true)
        {
            var dialogo = Apri(kind, title, message, choices);
            var risposte = _risposte;
            var elenco = string.Join("  ", choices.Select((c, i) => $"[{i + 1}] {c}"));
            Print("    " + elenco + (choices.Count == 1 ? "   (any line)" : siNo ? "   (y/n, a number or the text)" : "   (a number or the text)"));
            while (true)
            {
                var risposta = (await risposte.Reader.ReadAsync()).Trim();
                int scelta = choices.Count == 1 ? 0 : Interpreta(risposta, choices, siNo);
                if (scelta >= 0)
                {
                    Chiudi(dialogo, choices[scelta]);
                    return scelta;
                }
                Print($"    answer not understood: \"{risposta}\"");
            }
        }

        internal static void ShowChoice(string kind, string title, string message, IReadOnlyList<string> choices, Action<int> onChosen)
        {
            AskChoice(kind, title, message, choices).ContinueWith(t => Post(() => onChosen(t.Result)), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>Shows a text prompt; returns the line typed, or null for &lt;cancel&gt;.</summary>
        internal static async Task<string> AskText(string title, string message, string accept, string cancel, string initialValue, int maxLength)
        {
            var dialogo = Apri("prompt", title, message, new[] { accept, cancel });
            Print($"    type the text and Enter for \"{accept}\"{(string.IsNullOrEmpty(initialValue) ? "" : $" (field holds \"{initialValue}\")")}; <cancel> for \"{cancel}\"");
            var risposta = await _risposte.Reader.ReadAsync();
            if (risposta.Trim().Equals("<cancel>", StringComparison.OrdinalIgnoreCase))
            {
                Chiudi(dialogo, "<cancel>");
                return null;
            }
            if (maxLength > 0 && risposta.Length > maxLength)
                risposta = risposta.Substring(0, maxLength);
            Chiudi(dialogo, risposta);
            return risposta;
        }

        internal static void UnhandledOnUiThread(Exception e)
        {
            lock (_lock)
                _errori.Add(e);
            Print("[error] unhandled on the UI thread: " + e);
        }

        private static int Interpreta(string risposta, IReadOnlyList<string> choices, bool siNo)
        {
            for (int i = 0; i < choices.Count; i++)
                if (string.Equals(choices[i]?.Trim(), risposta, StringComparison.OrdinalIgnoreCase))
                    return i;
            if (int.TryParse(risposta, out var numero) && numero >= 1 && numero <= choices.Count)
                return numero - 1;
            if (siNo)
            {
                switch (risposta.ToLowerInvariant())
                {
                    case "y": case "yes": case "s": case "si": case "sì":
                        return 0;
                    case "n": case "no":
                        return 1;
                }
            }
            return -1;
        }

        private static Dialog Apri(string kind, string title, string message, IReadOnlyList<string> choices)
        {
            var dialogo = new Dialog(kind, title, message, choices);
            lock (_lock)
                _dialoghi.Add(dialogo);
            Print($"[{kind}] {title}{(string.IsNullOrEmpty(message) ? "" : ": " + message)}");
            return dialogo;
        }

        private static void Chiudi(Dialog dialogo, string risposta)
        {
            dialogo.Answer = risposta;
            dialogo.IsOpen = false;
            Print($"    -> {risposta}");
        }

        private static IReadOnlyList<T> Copia<T>(List<T> lista)
        {
            lock (_lock)
                return lista.ToList();
        }

        /// <summary>One dialog shown: kind (alert, action sheet, prompt, dialog, permission), texts, buttons, answer.</summary>
        public sealed class Dialog
        {
            internal Dialog(string kind, string title, string message, IReadOnlyList<string> choices)
            {
                Kind = kind;
                Title = title;
                Message = message;
                Choices = choices;
            }

            public string Kind { get; }
            public string Title { get; }
            public string Message { get; }
            public IReadOnlyList<string> Choices { get; }
            public bool IsOpen { get; internal set; } = true;

            /// <summary>The button chosen, or the prompt's text (&lt;cancel&gt; when cancelled).</summary>
            public string Answer { get; internal set; }
        }

        /// <summary>The UI thread: runs what is posted, in order, with itself as SynchronizationContext.</summary>
        private sealed class UiThread : SynchronizationContext
        {
            private readonly BlockingCollection<(SendOrPostCallback, object)> _coda = new BlockingCollection<(SendOrPostCallback, object)>();
            private readonly Thread _thread;

            public UiThread()
            {
                _thread = new Thread(Ciclo) { IsBackground = true, Name = "main" };
                _thread.Start();
            }

            public bool IsCurrent => Thread.CurrentThread == _thread;

            public override void Post(SendOrPostCallback d, object state) => _coda.Add((d, state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsCurrent)
                    d(state);
                else
                    RunAsync(() => d(state)).GetAwaiter().GetResult();
            }

            public override SynchronizationContext CreateCopy() => this;

            private void Ciclo()
            {
                SetSynchronizationContext(this);
                foreach (var (d, state) in _coda.GetConsumingEnumerable())
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        UnhandledOnUiThread(e);
                    }
                }
            }
        }
    }
}
