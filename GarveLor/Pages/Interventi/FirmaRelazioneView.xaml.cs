/*
 * Shows a signature pad for a given TipoFirma and exposes it through a property, sending
 * "onlyLandScape" via MessagingCenter when the page appears and "allowAll" when it disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmaRelazioneView : ContentPage
    {

        public TipoFirma Tipo { get; }

        public SignaturePad.Forms.SignaturePadView SignaturePad { get; }

        public FirmaRelazioneView(TipoFirma tipo)
        {
            InitializeComponent();

            Tipo = tipo;

            signatureView.CaptionText = "Firma qui";

            this.SignaturePad = signatureView;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Send(this, "onlyLandScape");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send(this, "allowAll");
        }
    }
}
