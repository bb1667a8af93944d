/*
 * Shows a sensor list, sends taps to the view model's Tap command, and asks the view model to
 * refresh on a timer while the page is visible. OnDisappearing clears the renew flag, so the timer
 * stops at its next tick.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GarveLor.ViewModels.Centrali.Sensori;

namespace GarveLor.Pages.Centrali.Centrale
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ListSensorePage : ContentPage
  {
    public ListSensorePage()
    {
      InitializeComponent();

      Lista.ItemTapped += Tap;
    }

    void Tap(object sender, ItemTappedEventArgs e)
    {
      if (e == null) return;

      ((ListSensoriViewModel)BindingContext).Tap.Execute(e.Item);

      // Clearing the selection lets the same row be tapped again.
      Lista.SelectedItem = null;
    }

    bool _rinnovaOrario;
    bool _timerAttivo;

    protected override void OnAppearing()
    {
      base.OnAppearing();

      _rinnovaOrario = true;
      TimeSpan intervallo = TimeSpan.FromSeconds(CyroLio.CostantiApp.SecondiRefreshSensori);

      // If a timer is still running from an earlier appearance, it is reused; setting the flag
      // above keeps it alive.
      if (_timerAttivo) return;
      _timerAttivo = true;

      Device.StartTimer(intervallo, AggiornaSensoriTempo);
      DebugHelper.WriteLine("Creo i timer:" + DateTime.Now.ToString("G"));
    }

    bool AggiornaSensoriTempo()
    {
      try
      {
        ((ListSensoriViewModel)BindingContext)?.AggiornaTemporizzato();
      }
      catch (Exception exc)
      { DebugHelper.WriteLine(exc); }

      // Returning false ends the Device timer, and clearing _timerAttivo lets the next OnAppearing
      // start a new one.
      if (!_rinnovaOrario) _timerAttivo = false;
      return _rinnovaOrario;
    }

    protected override void OnDisappearing()
    {
      _rinnovaOrario = false;

      base.OnDisappearing();
    }
  }
}
