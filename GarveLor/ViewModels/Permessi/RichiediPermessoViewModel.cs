using System;
using System.Linq;
using System.Threading.Tasks;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Permessi;
using GarveLor.Localization;
using JalleNix;
using ModelProject;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Permessi
{
    public class RichiediPermessoViewModel : RichiediPermessoViewModelBase
    {
        private readonly Page _page;

        /// <summary>
        /// Sconosciuto is left out of the leave types; the form opens on today with the first type.
        /// </summary>
        public RichiediPermessoViewModel(Page page, ObservableCollection<PermessoOperatoreEsportato> permessiEsistenti) : base(permessiEsistenti)
        {
            _page = page;
            // Enum.GetValues lists the types by their numeric value, so the picker follows that
            // order, not the declaration order.
            TipiPermesso = Enum.GetValues(typeof(TipoPermessoOperatore)).Cast<TipoPermessoOperatore>()
                .Where(t => t != TipoPermessoOperatore.Sconosciuto)
                .Select(t => new EnumViewModel<TipoPermessoOperatore>(t, StringGetter.GetString(t)))
                .ToList();
            // First() throws if Sconosciuto were the only value of the enum.
            TipoPermessoSelezionato = TipiPermesso.First();
            DataInizio = DateTime.Today;
            DataFine = DateTime.Today;
        }

        public string IconSend => App.ConvertImage("Action", "action_invia");

        /// <summary>
        /// Bound to the page's time pickers, beside the base's dates.
        /// </summary>
        public TimeSpan OraInizio { get; set; }

        /// <summary>
        /// Both times start at zero, so an untouched form spans midnight of DataInizio to midnight
        /// of DataFine.
        /// </summary>
        public TimeSpan OraFine { get; set; }

        protected override DateTime GetInizio()
        {
            // Only the date part of DataInizio is kept, so any time on it is replaced: 3 May 10:00
            // with OraInizio 08:30 gives 3 May 08:30.
            return DataInizio.Date + OraInizio;
        }

        protected override DateTime GetFine()
        {
            return DataFine.Date + OraFine;
        }

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async Task<bool> ChiediConferma(string titolo, string messaggio)
        {
            // True when the user taps Si, false for No.
            return await _page.DisplayAlert(titolo, messaggio, TextResources.Si, TextResources.No);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override async Task GoBack()
        {
            await _page.Navigation.PopAsync();
        }
    }
}
