/*
 * Shows a splash page whose logo starts as the bundled "icon" image and is swapped for icona.png
 * from the local root folder when that file exists, binding the shared splash view model whenever
 * the page appears.
 */
using CyroLio;
using System;
using System.IO;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashPage : ContentPage
    {
        public SplashPage()
        {
            InitializeComponent();
            this.ImmagineLogo.Source = App.ConvertImage(string.Empty, "icon");

            // Constructors cannot await, so the page finishes building with the default logo and
            // the file check replaces it later.
            this.ConstructorAsync();
        }

        private async Task ConstructorAsync()
        {
            var localPath = Path.Combine(CostantiApp.UnitOfWork.ProviderLocale.GetRootFolder(), $"icona.png");
            
            if (await CostantiApp.UnitOfWork.ProviderLocale.PathExist(localPath))
            {
                this.ImmagineLogo.Source = ImageSource.FromFile(localPath);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.BindingContext = CostantiApp.SplashScreenViewModel;
        }
    }
}
