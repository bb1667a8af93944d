// Stand-in for Acr.UserDialogs: prompts go through Xamarin.Forms' DisplayPromptAsync on the
// visible page (cancel gives Ok = false); a date prompt reads the answer as a date, Italian or
// invariant format; a toast is printed.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public enum InputType
    {
        Default,
        Password,
        NumericPositive,
        Number
    }

    public class PromptResult
    {
        public bool Ok { get; set; }
        public string Text { get; set; }
    }

    public class DatePromptResult
    {
        public bool Ok { get; set; }
        public DateTime SelectedDate { get; set; }
    }

    public interface IUserDialogs
    {
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default, CancellationToken? cancelToken = null);
        Task<DatePromptResult> DatePromptAsync(string title = null, DateTime? selectedDate = null, CancellationToken? cancelToken = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        private static readonly CultureInfo[] FormatiData = { new CultureInfo("it-IT"), CultureInfo.InvariantCulture };

        public async Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default, CancellationToken? cancelToken = null)
        {
            // Password keeps the default keyboard and shows the typed text, unlike
            // Acr.UserDialogs, which masks it.
            var tastiera = inputType == InputType.Number || inputType == InputType.NumericPositive ? Keyboard.Numeric : Keyboard.Default;
            var testo = await PromptPagina.Chiedi(title, message, okText, cancelText, placeholder, tastiera);
            return new PromptResult { Ok = testo != null, Text = testo };
        }

        public async Task<DatePromptResult> DatePromptAsync(string title = null, DateTime? selectedDate = null, CancellationToken? cancelToken = null)
        {
            var testo = await PromptPagina.Chiedi(title, "gg/mm/aaaa", null, null, null, Keyboard.Default, selectedDate?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) ?? "");
            foreach (var cultura in FormatiData)
            {
                if (testo != null && DateTime.TryParse(testo, cultura, DateTimeStyles.None, out var data))
                {
                    return new DatePromptResult { Ok = true, SelectedDate = data.Date };
                }
            }
            return new DatePromptResult { Ok = false };
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            // Nothing appears on screen and the dismiss timer is ignored, unlike Acr.UserDialogs,
            // which shows the toast.
            Console.WriteLine("[Toast] " + title);
            return new Chiusura();
        }

        /// <summary>Printed text has nothing to take back.</summary>
        private sealed class Chiusura : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
