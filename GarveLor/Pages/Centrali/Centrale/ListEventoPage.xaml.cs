/*
 * Xamarin.Forms page that passes list taps and date picks to its bound events view model, loads
 * older events when the last item scrolls into view, and refreshes on a device timer while
 * visible. OnAppearing starts the timer only if none is running, and the timer ends itself at its
 * next tick after the page disappears.
 */
using GarveLor.Rendering;
using System;
using Xamarin.Forms;

namespace GarveLor.Pages.Centrali.Centrale
{
    public partial class ListEventoPage : ContentPage
    {
        /// <summary>
        /// Cleared on disappearing; the timer callback returns it, so false ends the timer.
        /// </summary>
        private bool _rinnovaOrario;
        /// <summary>
        /// Stops a second timer when the page reappears before the old one ends.
        /// </summary>
        private bool _timerAttivo;
        private bool _isLoading;

        /// <summary>
        /// Set false when LoadEventiVecchi reports false, blocking further loads until another item
        /// appears.
        /// </summary>
        bool provaci = true;
        public ListEventoPage()
        {
            InitializeComponent();
            Lista.ItemTapped += Tap;
            PickerData.DateSelected += VaiData;
            Lista.ItemAppearing += CaricaAltriEventi;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _rinnovaOrario = true;
            var refreshTime = TimeSpan.FromSeconds(CyroLio.CostantiApp.SecondiRefreshEventi);
            if (_timerAttivo)
                return;
            _timerAttivo = true;
            Device.StartTimer(refreshTime, AggiornaEventiTempo);
            DebugHelper.WriteLine("Creo i timer:" + DateTime.Now.ToString("G"));
        }

        private async void CaricaAltriEventi(object sender, ItemVisibilityEventArgs e)
        {
            var vm = (ViewModels.Centrali.Eventi.ListEventiViewModel)BindingContext;
            if (_isLoading || vm.Eventi.Count == 0)
                return;
            if (!provaci)
                return;
            var last = vm.Eventi[vm.Eventi.Count - 1];
            // Only the last item triggers a load, starting from its Data.
            if (e.Item == last)
            {
                _isLoading = true;
                if (!await vm.LoadEventiVecchi(last.Data))
                    provaci = false;
                _isLoading = false;
            }
            else
            {
                // Any other item appearing re-enables loading, so scrolling back down retries.
                provaci = true;
            }
        }

        private bool AggiornaEventiTempo()
        {
            // Exceptions are only logged, so the timer keeps running.
            try
            {
                ((ViewModels.Centrali.Eventi.ListEventiViewModel)BindingContext)?.AggiornaTemporizzato();
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine(ex);
            }

            // If the page disappeared, both flags become false here, so the next OnAppearing
            // starts a new timer.
            _timerAttivo = _rinnovaOrario;
            return _rinnovaOrario;
        }
        protected override void OnDisappearing()
        {
            _rinnovaOrario = false;
            base.OnDisappearing();
        }

        private void VaiData(object sender, DateChangedEventArgs e)
        {
            ((ViewModels.Centrali.Eventi.ListEventiViewModel)BindingContext).VaiData.Execute(e.NewDate);
        }

        private void Tap(object sender, ItemTappedEventArgs e)
        {
            ((ViewModels.Centrali.Eventi.ListEventiViewModel)BindingContext).Tap.Execute(e.Item);
        }
    }
}
