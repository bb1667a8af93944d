using System;
using Xamarin.Forms;

namespace GarveLor.Pages.Interventi
{
    public partial class RiepilogoCompilaRelazioneView : ContentPage
    {
        public RiepilogoCompilaRelazioneView()
        {
            InitializeComponent();

            // Built in code after InitializeComponent.
            ToolbarItem tb = new ToolbarItem
            {
                IconImageSource = (ImageSource)App.ConvertImage("Action", "action_login"),
            };

            // Binding path resolves against BindingContext, so "Compila" must be a command
            // property on the page's view model.
            tb.SetBinding(ToolbarItem.CommandProperty, "Compila");

            ToolbarItems.Add(tb);
        }
    }
}
