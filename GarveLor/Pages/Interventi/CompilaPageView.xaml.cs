/*
 * Page whose toolbar icon triggers the Compila1Done command and whose editor completion runs
 * Compila, both on a ScegliArticoliViewModel binding context.
 */
using System;
using GarveLor.ViewModels.Intereventi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompilaPageView : ContentPage
    {
	    public CompilaPageView()
		{
			InitializeComponent();

            var iconFaI = new ToolbarItem() { IconImageSource = App.ConvertImage("Action", "action_login") };
            // The path resolves against the page's BindingContext, which the toolbar item
            // inherits.
            iconFaI.SetBinding(MenuItem.CommandProperty, nameof(ScegliArticoliViewModel.Compila1Done));
            ToolbarItems.Add(iconFaI);
        }

        /// <summary>
        /// The cast throws if BindingContext is not a ScegliArticoliViewModel.
        /// </summary>
        private void Editor_OnCompleted(object sender, EventArgs e)
        {
            ((ScegliArticoliViewModel) BindingContext).Compila.Execute(null);
        }
    }
}
