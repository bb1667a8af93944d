/*
 * Shows a camera barcode scanner under a default overlay with a torch button and hands each
 * decoded text to the bound ScansioneQrCodeViewModel. Analysis stops on every result and is turned
 * back on only by OnAppearing. The page pops itself when the view model returns false; with any
 * other binding context it just shows the text in an alert. The camera runs while the page is
 * visible and stops when it disappears.
 */
using System;
using GarveLor.ViewModels.Tecnico;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace GarveLor.Pages.Tecnico
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScansioneQrCodePage : ContentPage
    {
        private ZXingScannerView zxing;
        private ZXingDefaultOverlay overlay;

        public ScansioneQrCodePage()
        {
            InitializeComponent();

            zxing = new ZXingScannerView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            zxing.OnScanResult += OnZxingOnOnScanResult;

            // The torch button is shown only when the scanner reports a torch, and each click
            // toggles it.
            overlay = new ZXingDefaultOverlay
            {
                TopText = "Scansiona un codice PSS",
                BottomText = "La gestione verrà effettuata automaticamente",
                ShowFlashButton = zxing.HasTorch,
            };
            overlay.FlashButtonClicked += (sender, e) => {
                zxing.IsTorchOn = !zxing.IsTorchOn;
            };

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            grid.Children.Add(zxing);
            grid.Children.Add(overlay);
            
            Content = grid;
        }

        async void OnZxingOnOnScanResult(ZXing.Result result)
        {
            

            // Handling is posted to the main thread, where the scanner flags, the alert and
            // navigation are changed.
            Device.BeginInvokeOnMainThread(async () => {
                // Switched off first so further frames raise no result while this one is handled;
                // nothing here turns it back on.
                zxing.IsAnalyzing = false;

                var continua = true;
                if (BindingContext is ScansioneQrCodeViewModel vm)
                {
                    continua = await vm.ScansioneRicevuta(result.Text);
                }
                else
                {
                    await DisplayAlert("Scanned Barcode", result.Text, "OK");
                }

                // continua starts true, so without the view model the page stays open after the
                // alert.
                if (!continua)
                    await Navigation.PopAsync();
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Inizializza la Scansione se non Impostata Correttamente
            if (!zxing.IsScanning)
                zxing.IsScanning = true;
            // Also re-enables analysis stopped by an earlier scan when the page comes back into
            // view.
            if (!zxing.IsAnalyzing)
                zxing.IsAnalyzing = true;
            
        }

        protected override void OnDisappearing()
        {
            // Only the camera is stopped; IsAnalyzing is left as is and reset on the next
            // appearance.
            zxing.IsScanning = false;
            base.OnDisappearing();
        }

    }
}
