/*
 * A page with a compiled layout, plus one toolbar button added in code once that layout has
 * loaded.
 */
namespace GarveLor.Pages.Expand {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ImpostaPerifericaView : ContentPage {
        
        public ImpostaPerifericaView() {
            this.InitializeComponent();
            ToolbarItem item = new ToolbarItem() { IconImageSource = App.ConvertImage("Action", "action_ok") };
            // The command is looked up as InviaComando on the page's BindingContext, so the button
            // has a command only after that context is set.
            item.SetBinding(Xamarin.Forms.MenuItem.CommandProperty, "InviaComando");
            this.ToolbarItems.Add(item);
        }
    }
}
