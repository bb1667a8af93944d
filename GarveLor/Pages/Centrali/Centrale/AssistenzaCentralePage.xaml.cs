/*
 * Builds a page whose constructor loads its XAML and then adds two toolbar buttons, one to send
 * and one to open attachments, each bound by command name to the page's BindingContext.
 */
using Plugin.Connectivity;
using GarveLor.Localization;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using StormlionPhotoBrowser = Stormlion.PhotoBrowser.PhotoBrowser;

namespace GarveLor.Pages.Centrali.Centrale
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssistenzaCentralePage : ContentPage
    {
        public AssistenzaCentralePage()
        {
            InitializeComponent();

            ToolbarItem ti = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_invia")
            };
            // The path resolves against the BindingContext set later; without an Invia command
            // there, the button has no command.
            ti.SetBinding(ToolbarItem.CommandProperty, "Invia");

            ToolbarItems.Add(ti);

            // The attachments of the ticket being written (photos from the camera or gallery).
            ToolbarItem allegati = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_camera")
            };
            // Added after the send item, so it appears second in the toolbar.
            allegati.SetBinding(ToolbarItem.CommandProperty, "ApriAllegati");

            ToolbarItems.Add(allegati);
        }
    }
}
