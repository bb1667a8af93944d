/*
 * Lists groups, sends item taps to the view model's Tap command, and refreshes the list on a
 * repeating timer while the page is shown. Appearing starts at most one timer; disappearing clears
 * a flag so the next tick stops it. Reappearing before that tick reuses the running timer.
 */
using System;
using ImageCircle.Forms.Plugin.Abstractions;
using GarveLor.ViewModels.Centrali.Gruppi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ListGruppiViewModel = GarveLor.ViewModels.Centrali.Gruppi.ListGruppiViewModel;

// ReSharper disable InconsistentNaming

namespace GarveLor.Pages.Centrali.Centrale
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListGruppoPage
	{	
		private bool _rinnovaOrario;
		/// <summary>
		/// Stays true until a tick returns false, which prevents starting a second timer.
		/// </summary>
		private bool _timerAttivo;
		public ListGruppoPage()
		{
			InitializeComponent();
			Lista.ItemTapped += Tap;
		}

		private void Tap(object sender, ItemTappedEventArgs e)
		{
			((ListGruppiViewModel)BindingContext).Tap.Execute(e.Item);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			_rinnovaOrario = true;
			var intervallo = TimeSpan.FromSeconds(CyroLio.CostantiApp.SecondiRefreshGruppi);
			if (!_timerAttivo)
			{
				_timerAttivo = true;
				// Uso Device.StartTimer perché è di default invocato nel thread della UI.
				Device.StartTimer(intervallo, AggiornaGruppiTempo);
				DebugHelper.WriteLine("Creo i timer:" + DateTime.Now.ToString("G"));
			}
		}

		private bool AggiornaGruppiTempo()
		{
			try
			{
				(this.BindingContext as ListGruppiViewModel)?.AggiornaTemporizzato();
			}
			catch (Exception ex)
			{
				DebugHelper.WriteLine(ex);
			}
			// Refresh errors are caught above, so only the flag ends the timer.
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
