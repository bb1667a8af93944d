/*
 * Content page whose constructor adds a toolbar button bound to a "TecniciScelti" command.
 */
using System;
using Xamarin.Forms;

namespace GarveLor.Pages.Interventi
{
	public partial class ScegliTecniciView : ContentPage
	{
		public ScegliTecniciView ()
		{
			InitializeComponent ();

            var _check = new ToolbarItem();
            _check.IconImageSource = App.ConvertImage("Action", "action_login");
            // The button inherits the page's BindingContext, which must expose TecniciScelti for a
            // tap to do anything.
            _check.SetBinding(MenuItem.CommandProperty, "TecniciScelti");
            this.ToolbarItems.Add(_check);
		}
	}
}
