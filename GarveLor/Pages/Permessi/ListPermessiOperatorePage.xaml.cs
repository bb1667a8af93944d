/*
 * Forwards list taps, context-menu deletes and swipe deletes to the ListPermessiOperatoreViewModel
 * binding context, and runs its Refresh command on every appearance except the first.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using GarveLor.ViewModels.Permessi;
using ModelProject;

namespace GarveLor.Pages.Permessi
{
	public partial class ListPermessiOperatorePage : ContentPage
	{
		/// <summary>
		/// Cleared after the first OnAppearing, so the initial showing skips Refresh.
		/// </summary>
		private bool firstTime = true;
		public ListPermessiOperatorePage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			if (!firstTime)
				try
				{
					((ListPermessiOperatoreViewModel)BindingContext).Refresh.Execute(null);
				}
				catch { }

			firstTime = false;
		}

		public void OnDelete(Object sender, EventArgs e)
		{
			try
			{
				// The menu item's CommandParameter carries the permesso; exceptions are ignored.
				var mi = ((MenuItem)sender);
				((ListPermessiOperatoreViewModel)BindingContext).EliminaPermesso(mi.CommandParameter as PermessoOperatoreEsportato);

			}
			catch (Exception)
			{

			}
		}
		private async void OnDeleteSwipeItemInvoked(object sender, System.EventArgs e)
		{
			var s = sender as SwipeItem;
			// The swipe item inherits the row's binding context, the permesso itself.
			var model = s.BindingContext as PermessoOperatoreEsportato;

			EseguiEliminazione(model);
		}

		private async Task EseguiEliminazione(PermessoOperatoreEsportato model)
		{
			// A false result from EliminaPermesso shows the alert.
			if(!await ((ListPermessiOperatoreViewModel)BindingContext).EliminaPermesso(model))
			{
				await DisplayAlert("Eliminazione", "Impossibile eliminare", "OK");
			}
		}

		private void ListaPermessi_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			((ListPermessiOperatoreViewModel)BindingContext).Tap.Execute(e.Item);
		}
	}
}
