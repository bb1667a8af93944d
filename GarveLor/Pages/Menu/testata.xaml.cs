/*
 * Shows a menu page header with a logo and, when available, a company name, and passes list taps
 * to the bound view model's command. With online protocol 2 the company data supplies the icon and
 * name; otherwise the app's default icon is used.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using GarveLor.ViewModels;

namespace GarveLor.Pages.Menu
{
    [Xamarin.Forms.Xaml.XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IOSMenuAltroTab : ContentPage
    {
        public IOSMenuAltroTab()
        {
            InitializeComponent();
            Lista.ItemTapped += Tap;
            GridLogo.IsVisible = true;
            if (CyroLio.CostantiApp.UnitOfWork.ContestoOnline.Protocollo==2)
            {
                // Started without awaiting, so the constructor returns before the logo and name
                // are set.
                this.SettaDaDatiAzienda();
            }
            else
            {
                LogoImmagine.Source = App.ConvertImage(string.Empty, "icon");
            }
        }


        private async Task SettaDaDatiAzienda()
        {
            var iconaAzienda = CyroLio.CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.IconaAzienda;
            var percorsoIcona = App.ConvertImage(string.Empty, "icon");
           
            if (!string.IsNullOrEmpty(iconaAzienda))
            {
                try
                {
                    await CyroLio.CostantiApp.UnitOfWork.ProviderLocale.WriteFileFromBase64("icona", iconaAzienda, ".png");
                    // Only reached when the write succeeded, so the path points at the file just
                    // written.
                    percorsoIcona = Path.Combine(CyroLio.CostantiApp.UnitOfWork.ProviderLocale.GetRootFolder(), "icona.png");
                }
                catch (Exception ex)
                {
                    // The default app icon stays in place when the logo cannot be written.
                    DebugHelper.WriteLine(ex);
                }
            }
            LogoImmagine.Source = ImageSource.FromFile(percorsoIcona) ;

            // A blank or missing name leaves the label's existing text unchanged.
            if (!string.IsNullOrWhiteSpace(CyroLio.CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.NomeAzienda))
            {
                NomeAzienda.Text = CyroLio.CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.NomeAzienda;
            }
        }

        /// <summary>
        /// Requires BindingContext to be an IOSMenuAltroViewModel; the tapped item becomes the
        /// command parameter.
        /// </summary>
        private void Tap(object sender, ItemTappedEventArgs e)
        {
            (this.BindingContext as IOSMenuAltroViewModel).Tap.Execute(e.Item);
            return;
        }
    }
}
