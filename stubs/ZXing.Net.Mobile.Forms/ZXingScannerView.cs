// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerView: there is no camera here, so while
// IsScanning and IsAnalyzing are both on, the view asks (Xamarin.Forms' DisplayPromptAsync) for
// the path of a PNG or JPEG file, decodes its pixels with StbImageSharp and the barcode in them
// with ZXing.Net, and raises OnScanResult with it. A code found ends the round: the view asks
// again only once IsScanning or IsAnalyzing is switched on anew. An image with no code (or a
// file that cannot be read) is reported and asked again; cancel or an empty answer turns
// IsScanning off. The device has no torch. ZXingDefaultOverlay only holds the texts it is given.
using System;
using System.IO;
using StandIn;
using StbImageSharp;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        private bool _isScanning;
        private bool _isAnalyzing;
        private bool _inAscolto;

        public event ScanResultDelegate OnScanResult;

        public bool HasTorch => false;

        public bool IsTorchOn { get; set; }

        public bool IsScanning
        {
            get => _isScanning;
            set
            {
                _isScanning = value;
                Avvia();
            }
        }

        public bool IsAnalyzing
        {
            get => _isAnalyzing;
            set
            {
                _isAnalyzing = value;
                Avvia();
            }
        }

        private void Avvia()
        {
            if (_isScanning && _isAnalyzing && !_inAscolto)
            {
                _inAscolto = true;
                Device.BeginInvokeOnMainThread(Scansiona);
            }
        }

        private async void Scansiona()
        {
            while (_isScanning && _isAnalyzing)
            {
                var percorso = await PromptPagina.Chiedi("Scansione", "Percorso dell'immagine del codice", null, null, null, Keyboard.Default);
                if (string.IsNullOrWhiteSpace(percorso))
                {
                    _inAscolto = false;
                    IsScanning = false;
                    return;
                }
                var risultato = Decodifica(percorso);
                if (risultato != null)
                {
                    _inAscolto = false;
                    OnScanResult?.Invoke(risultato);
                    return;
                }
            }
            _inAscolto = false;
        }

        private static Result Decodifica(string percorso)
        {
            try
            {
                ImageResult immagine;
                using (var file = File.OpenRead(percorso))
                {
                    immagine = ImageResult.FromStream(file, ColorComponents.RedGreenBlueAlpha);
                }
                var sorgente = new RGBLuminanceSource(immagine.Data, immagine.Width, immagine.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
                var lettore = new BarcodeReaderGeneric();
                lettore.Options.TryHarder = true;
                var risultato = lettore.Decode(sorgente);
                if (risultato == null)
                {
                    Console.WriteLine("[ZXingScannerView] Nessun codice in " + percorso);
                }
                return risultato;
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ZXingScannerView] Immagine non leggibile: " + ex.Message);
                return null;
            }
        }
    }

    public class ZXingDefaultOverlay : View
    {
        public string TopText { get; set; }

        public string BottomText { get; set; }

        public bool ShowFlashButton { get; set; }

        /// <summary>Never raised: with no torch the page shows no flash button.</summary>
        public event EventHandler FlashButtonClicked;
    }
}
