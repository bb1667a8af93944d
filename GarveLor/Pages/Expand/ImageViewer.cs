/*
 * A Xamarin.Forms page whose image tap opens the bound view model's Url and Titolo as a single
 * photo in a Stormlion PhotoBrowser.
 */
namespace GarveLor.Pages.Expand {
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ImageViewer : ContentPage {
        
        public ImageViewer() {
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
        }
        
        private void Image_Tapped(object sender, EventArgs e) {
            try {
                // The tap does anything only when the BindingContext is an
                // InformazioniAggiuntiveEventoEsportatoViewModel. A null or other context makes
                // the cast yield null, and nothing happens.
                ViewModels.Centrali.Eventi.InformazioniAggiuntiveEventoEsportatoViewModel vm = this.BindingContext as ViewModels.Centrali.Eventi.InformazioniAggiuntiveEventoEsportatoViewModel;
                if ((vm != null)) {
                    Stormlion.PhotoBrowser.Photo p = new Stormlion.PhotoBrowser.Photo();
                    p.URL = vm.Url;
                    p.Title = vm.Titolo;
                    // A new browser is built on each tap, and its list holds just this one photo.
                    Stormlion.PhotoBrowser.PhotoBrowser pb = new Stormlion.PhotoBrowser.PhotoBrowser();
                    pb.Photos = new List<Stormlion.PhotoBrowser.Photo>();
                    pb.Photos.Add(p);
                    pb.Show();
                }
            }
            catch {
            }
        }
    }
}
