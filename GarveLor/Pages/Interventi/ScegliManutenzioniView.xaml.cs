/*
 * Builds a page that, after loading its XAML, adds one toolbar button whose command comes from a
 * VerificheScelte property on the page's binding context.
 */
using GarveLor.ViewModels.Intereventi;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScegliManutenzioniView : ContentPage
	{
		public ScegliManutenzioniView ()
		{
			InitializeComponent ();

            var btAddVerifiche = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_login")
            };
            // nameof only supplies the property name, so the command resolves against whatever
            // BindingContext the page receives, not necessarily a ScegliArticoliViewModel.
            btAddVerifiche.SetBinding(ToolbarItem.CommandProperty,
               nameof(ScegliArticoliViewModel.VerificheScelte));

            ToolbarItems.Add(btAddVerifiche);
        }
	}
}
