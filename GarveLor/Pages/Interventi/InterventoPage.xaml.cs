/*
 * Shows or hides two toolbar buttons on this page according to two boolean flags of the bound view
 * model. When the binding context changes, both buttons are synced once. A PropertyChanged handler
 * then resyncs each button whenever its own flag changes. A button is created and added when its
 * flag is true, and removed and its field cleared when the flag is false.
 */
using GarveLor.ViewModels.Intereventi;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InterventoPage : ContentPage
	{
        /// <summary>
        /// Each field holds its toolbar item only while that item is in ToolbarItems, and null
        /// means it is not shown.
        /// </summary>
        ToolbarItem butCentrale;
        ToolbarItem butCliente;
		public InterventoPage ()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Returns early when the context is cleared, because the cast below needs an
            // InterventoViewModel.
            if (BindingContext == null)
                return;
            InterventoViewModel dt = (InterventoViewModel)BindingContext;
            GestisciCentrale(dt);
            GestisciCliente(dt);
            dt.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(InterventoViewModel.ShowVaiCentrale))
                {
                    GestisciCentrale(dt);
                }

                if (e.PropertyName == nameof(InterventoViewModel.ShowVaiCliente))
                {
                    GestisciCliente(dt);
                }
            };
        }

        private void GestisciCentrale(InterventoViewModel dt)
        {
            if (!dt.ShowVaiCentrale)
            {
                if (butCentrale != null)
                {
                    ToolbarItems.Remove(butCentrale);
                    butCentrale = null;
                }
                return;
            }
            // The null check keeps a repeated true value from adding a second button.
            if (butCentrale == null)
            {
                butCentrale = new ToolbarItem() { IconImageSource = App.ConvertImage("Action", "action_centrale") };
                // The command is bound by path to VaiCentrale rather than to a fixed command
                // object.
                butCentrale.SetBinding(MenuItem.CommandProperty, nameof(dt.VaiCentrale), BindingMode.Default, null);
                ToolbarItems.Add(butCentrale);
            }
        }

        private void GestisciCliente(InterventoViewModel dt)
        {
            if (!dt.ShowVaiCliente)
            {
                if (butCliente != null)
                {
                    ToolbarItems.Remove(butCliente);
                    butCliente = null;
                }
                return;
            }
            // Works the same way as the central button, driven by ShowVaiCliente and VaiCliente.
            if (butCliente == null)
            {
                butCliente = new ToolbarItem() { IconImageSource = App.ConvertImage("Action", "action_cliente") };
                butCliente.SetBinding(MenuItem.CommandProperty, nameof(dt.VaiCliente), BindingMode.Default, null);
                ToolbarItems.Add(butCliente);
            }
        }

    }
}
