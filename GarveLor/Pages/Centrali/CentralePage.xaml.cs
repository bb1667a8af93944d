/*
 * Builds a tabbed page for one centrale, with list tabs for events, groups, sensors, commands and
 * expand items; the events tab and the commands tab are added only when the user's permissions
 * allow. No tab gets a view model at construction. Each list tab builds its view model the first
 * time it appears, reading IdCentrale from the page's BindingContext, so that context must already
 * be a CentraleViewModel by then or the cast throws. Toolbar buttons are added only when a client
 * id is present, and they bind their commands by name to the page's view model.
 */
using GarveLor.Localization;
using Acr.UserDialogs;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.ViewModels;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Centrali.Comandi;
using GarveLor.ViewModels.Centrali.Eventi;
using GarveLor.ViewModels.Centrali.Gruppi;
using GarveLor.ViewModels.Centrali.Sensori;
using GarveLor.ViewModels.Expand;
using CyroLio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Centrali
{
	public class CentralePage : TabbedPage
	{
		private Page eventiTab;
		private Page gruppiTab;
		private Page sensoriTab;
		private Page comandiTab;
		private Page exoTab;

		/// <summary>
		/// Each flag is set once its tab's view model exists, so later appearances keep that
		/// instance instead of rebuilding it and reloading its list.
		/// </summary>
		private bool eventiTabLoaded;
		private bool gruppiTabLoaded;
		private bool sensoriTabLoaded;
		private bool comandiTabLoaded;
		

		/// <summary>
		/// The flag only decides whether toolbar buttons are offered; the tabs are built either
		/// way.
		/// </summary>
		public CentralePage(bool idClientePresente)
		{			
			LoadTabs();
			if (idClientePresente)
			{
				if (CostantiApp.Utente.IsOperatore && CostantiApp.Utente.PuoCreareInterventoDaRemoto)
				{
					var createIntervento = new ToolbarItem
					{
						IconImageSource = (ImageSource) App.ConvertImage("Action","action_interventi")
					};
					// The command is resolved by the name "CreaIntervento" on the binding context
					// the toolbar item takes from the page, so the button does nothing until that
					// context exposes such a command.
					createIntervento.SetBinding(MenuItem.CommandProperty, "CreaIntervento");
					ToolbarItems.Add(createIntervento);
				}

				if (CostantiApp.Utente.PuoCreareTicket)
				{
					var viewAssistenza = new ToolbarItem
					{
						IconImageSource = (ImageSource)App.ConvertImage("Action", "action_assistenza")
					};
					viewAssistenza.SetBinding(MenuItem.CommandProperty, "ShowAssistenza");
					ToolbarItems.Add(viewAssistenza);	
				}

				
			}
		}

		

		private void LoadTabs()
		{
			
			if (App.Utente.PuoVisualizzareEventi)
			{
				// On Android the tab gets a selector resource as its icon and no title; on other
				// platforms LoadTab sets the title and swaps filled and outline icons itself.
				eventiTab = Device.RuntimePlatform == "Android"
					? LoadAndroidTab(new ListEventoPage(), "tab_eventi_selector")
					: LoadTab(new ListEventoPage(), TextResources.Tabs_Eventi, "tab_eventi");
				eventiTab.Appearing += EventiAppearing;
				Children.Add(eventiTab);
			}

			gruppiTab = Device.RuntimePlatform == "Android" ? LoadAndroidTab(new ListGruppoPage(), "tab_gruppi_selector") : LoadTab(new ListGruppoPage(), TextResources.Tabs_Gruppi, "tab_gruppi");
			gruppiTab.Appearing += GruppiAppearing;
			Children.Add(gruppiTab);

			sensoriTab = Device.RuntimePlatform == "Android" ? LoadAndroidTab(new ListSensorePage(),"tab_sensori_selector") : LoadTab(new ListSensorePage(), TextResources.Tabs_Sensori, "tab_sensori");
			sensoriTab.Appearing += SensoriAppearing;
			Children.Add(sensoriTab);

			if (App.Utente.ComandiAbilitati)
			{
				comandiTab = Device.RuntimePlatform == "Android" ? LoadAndroidTab(new ListComandiPage(),"tab_comandi_selector") : LoadTab(new ListComandiPage(), TextResources.Tabs_Comandi, "tab_comandi");
				comandiTab.Appearing += ComandiAppearing;
				Children.Add(comandiTab);
			}

			exoTab = Device.RuntimePlatform == "Android" ? LoadAndroidTab(new ListExpandPage(),"tab_expand_selector") : LoadTab(new ListExpandPage(), TextResources.Tabs_Altro, "tab_expand");
			// With no loaded flag here, every appearance replaces the expand tab's view model with
			// a new one built from the current page view model.
			exoTab.Appearing += (sender, args) =>
			{
				exoTab.BindingContext = new ListExpandViewModel(exoTab, (CentraleViewModel)BindingContext);
			};
			Children.Add(exoTab);
		}

		/// <summary>
		/// For example, the icon "tab_gruppi" becomes ConvertImage("Tab", "tab_gruppi_fill") while
		/// the tab is shown and goes back to the outline image when it disappears.
		/// </summary>
		private Page LoadTab(Page tab,string title,string icon)
		{
			tab.Title = title;
			tab.IconImageSource = new FileImageSource {File = App.ConvertImage("Tab",icon)};
			tab.Appearing += (s, a) => {
				tab.IconImageSource = new FileImageSource { File = App.ConvertImage("Tab",icon + "_fill") };
			};
			tab.Disappearing += (s, a) => {
				tab.IconImageSource = new FileImageSource { File = App.ConvertImage("Tab",icon) };
			};
			return tab;
		}

		private Page LoadAndroidTab(Page tab, string selector)
		{
			// The selector name is used as the file name directly, without ConvertImage, so it
			// must match the platform resource name exactly.
			tab.IconImageSource = new FileImageSource { File = selector };
			return tab;
		}

		private void ComandiAppearing(object sender, System.EventArgs e)
		{
			if (comandiTabLoaded)
				return;

			var viewModel = (CentraleViewModel) BindingContext;
			comandiTab.BindingContext = new ListComandiViewModel(viewModel.IdCentrale, comandiTab);
			comandiTabLoaded = true;
		}

		private void SensoriAppearing(object sender, System.EventArgs e)
		{
			if (sensoriTabLoaded)
				return;

			var viewModel = (CentraleViewModel)BindingContext;
			sensoriTab.BindingContext = new ListSensoriViewModel(viewModel.IdCentrale, sensoriTab);
			sensoriTabLoaded = true;
		}

		private void GruppiAppearing(object sender, System.EventArgs e)
		{
			if (gruppiTabLoaded)
				return;

			var viewModel = (CentraleViewModel)BindingContext;
			gruppiTab.BindingContext = new ListGruppiViewModel(viewModel.IdCentrale, gruppiTab);
			gruppiTabLoaded = true;
		}

		private void EventiAppearing(object sender, System.EventArgs e)
		{
			if (eventiTabLoaded)
				return;

			var viewModel = (CentraleViewModel)BindingContext;
			// The second argument is true only when the centrale view model carries a non-null
			// IdCliente.
			eventiTab.BindingContext = new ListEventiViewModel(viewModel.IdCentrale, viewModel.IdCliente != null, eventiTab);
			eventiTabLoaded = true;
		}
	}
}
