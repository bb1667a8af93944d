/*
 * Refreshes the bound ListUsciteViewModel on a timer while the page is shown and passes tapped
 * rows to its Tap command. OnAppearing starts at most one Device timer, and OnDisappearing clears
 * _rinnovaOrario so the callback returns false on its next tick, which stops the timer.
 */
using System;
using GarveLor.ViewModels.Expand;
using Xamarin.Forms;

namespace GarveLor.Pages.Expand
{
    public partial class ListUsciteView
    {
        /// <summary>
        /// _timerAttivo stops a second timer from starting if the page reappears before the old
        /// timer's next tick; that timer just carries on.
        /// </summary>
        bool _rinnovaOrario = false, _timerAttivo = false;
        public ListUsciteView()
        {
            InitializeComponent();

            Lista.ItemTapped += Lista_ItemTapped;
        }

        void Lista_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e is null)
                return;
            (BindingContext as ListUsciteViewModel).Tap.Execute(e.Item);

            // Clearing the selection lets the same row be tapped again.
            Lista.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _rinnovaOrario = true;
            TimeSpan interval = TimeSpan.FromSeconds(CyroLio.CostantiApp.SecondiRefreshUscite);
            if (_timerAttivo)
                return;

            _timerAttivo = true;
            Device.StartTimer(interval, AggiornaUsciteTempo);

            DebugHelper.WriteLine($"Creo i timer:{DateTime.Now:G}");

        }

        private bool AggiornaUsciteTempo()
        {
            try
            {
                (BindingContext as ListUsciteViewModel)?.AggiornaTemporizzato();
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine(e);
            }

            // Returning false ends the timer, so this flag is reset to let a later OnAppearing
            // start a new one.
            if (!_rinnovaOrario)
                _timerAttivo = false;

            return _rinnovaOrario;
        }

        protected override void OnDisappearing()
        {
            _rinnovaOrario = false;
            base.OnDisappearing();
        }
    }
}
