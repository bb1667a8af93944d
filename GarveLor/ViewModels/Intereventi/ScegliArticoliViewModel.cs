/*
 * Drives the step-by-step intervention report. All step pages bind to this same instance, so
 * choices made on one page are still there on the next. The order is materials, technicians,
 * verifications, then causali when there are any, two compile pages, and finally either the
 * summary page or a direct Compila. Signatures are kept as Base64 PNG strings and shown as images,
 * falling back to a placeholder. Start and end times are edited apart from the dates and put back
 * together in GetInizio and GetFine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using GarveLor.Localization;
using GarveLor.Pages.Interventi;
using CyroLio;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Intereventi;
using TicketEnumerazioni;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.ViewModels.Intereventi
{
    public class ScegliArticoliViewModel : ScegliArticoliViewModelBase
    {
        readonly Page _page;
        /// <summary>
        /// The signature page currently open; ExeConfermaFirma reads its pad and type, and Indietro
        /// clears it.
        /// </summary>
        FirmaRelazioneView _viewFirmaCorrente;
        TimeSpan _oraInizio;
        TimeSpan _oraFine;

        public ScegliArticoliViewModel(Page page, InterventoViewModelBase intervento) : base(intervento)
        {
            _page = page;
            // The time pickers start from the base dates, and each setter recomputes the duration.
            OraFine = DataFine.TimeOfDay;
            OraInizio = DataInizio.TimeOfDay;
        }

        public TimeSpan OraInizio 
        {
            get => _oraInizio;
            set
            {
                // An unchanged value returns early, so the duration is not recomputed and no
                // change is raised.
                if(_oraInizio == value) return;
                _oraInizio = value;
                CalcolaDurata();
                RaisePropertyChanged(() => DataInizioCompleta);
            }
        }

        public TimeSpan OraFine
        {
            get => _oraFine;
            set
            {
                if(_oraFine == value) return;
                _oraFine = value;
                CalcolaDurata();
                RaisePropertyChanged(()=>DataFineCompleta);
            }
        }

        public ImageSource FirmaTecnicoImg {
            get
            {
                // Decoded again each time the image stream is requested; a null signature shows
                // the empty placeholder.
                if (FirmaTecnico != null)
                    return ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(FirmaTecnico)));
                return App.ConvertImage(string.Empty, "firmavuota");
            }
        }
        public ImageSource FirmaClienteImg
        {
            get
            {
                // Same handling as FirmaTecnicoImg, for the client signature.
                if (FirmaCliente != null)
                    return ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(FirmaCliente)));
                return App.ConvertImage(string.Empty, "firmavuota");
            }
        }

        /// <summary>
        /// Whether signatures are required comes from the app parameters.
        /// </summary>
        protected override bool IsFirmeObbligatorie => CostantiApp.ParametriApp.FirmeRelazioneInterventoObbligatorie;

        protected override async Task MostraMessaggio(string titolo, string messaggio)
        {
            await _page.DisplayAlert(titolo, messaggio, TextResources.Ok);
        }

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        protected override void GoToRoot()
        {
            // Drops every page above the navigation root at once.
            _page.Navigation.PopToRootAsync();
        }

        protected override void ExeMaterialiScelti()
        {
            var page = new ScegliTecniciView() { Title = TextResources.Relazione_TitoloTecnici, BindingContext = this};            
            _page.Navigation.PushAsync(page);
        }

        protected override void ExeTecniciScelti()
        {
            var page = new ScegliManutenzioniView() { Title = TextResources.Relazione_TitoloVerifiche, BindingContext = this};            
            _page.Navigation.PushAsync(page);
        }

        protected override void ExeVerificheScelte()
        {
            // With no causali the selection page is skipped and the flow goes straight to the
            // compile page.
            if (Causali.Any())
            {
                var page = new ScegliCausaliInterventoView()
                {
                    Title = TextResources.Relazione_TitoloCausali,
                    BindingContext = this
                };
                _page.Navigation.PushAsync(page);
                return;
            }

            ExeCausaliScelte();
        }

        protected override void ExeCausaliScelte()
        {
            var page = new CompilaPageView()
            {
                Title = TextResources.Relazione_TitoloCompila,
                BindingContext = this
            };
            _page.Navigation.PushAsync(page);
        }

        protected override void ExeCompila1DoneCore()
        {
            var page = new CompilaPage2View() { Title = TextResources.Relazione_TitoloCompila, BindingContext = this };
            _page.Navigation.PushAsync(page);
        }

        protected override void ExeCompila2DoneCore()
        {
            // The user's permission decides: show the summary page, or run the Compila command at
            // once with a null parameter.
            if (CostantiApp.Utente.PuoVisualizzareRiepilogoIntervento)
            {
                var page = new RiepilogoCompilaRelazioneView()
                {
                    Title = TextResources.Relazione_TitoloRiepilogoCompila,
                    BindingContext = this
                };
                _page.Navigation.PushAsync(page);
            }
            else
            {
                Compila.Execute(null);
            }
        }

        protected override void ExeApriFirmaCliente()
        {
            // Remembered so the confirmation knows which pad to read and which signature to fill.
            _viewFirmaCorrente = new FirmaRelazioneView(TipoFirma.Cliente)
            {
                Title = TextResources.Relazione_FirmaCliente,
                BindingContext = this
            };
            _page.Navigation.PushAsync(_viewFirmaCorrente);
        }

        protected override void ExeApriFirmaTecnico()
        {
            _viewFirmaCorrente = new FirmaRelazioneView(TipoFirma.Tecnico)
            {
                Title = TextResources.Relazione_FirmaTecnico,
                BindingContext = this
            };
            _page.Navigation.PushAsync(_viewFirmaCorrente);
        }

        protected override void Indietro()
        {
            // Clearing it before popping makes a later ExeConfermaFirma return early.
            _viewFirmaCorrente = null;
            _page.Navigation.PopAsync();
        }

        protected override async void ExeConfermaFirma()
        {
            if(_viewFirmaCorrente == null) return;
            // If the pad gives no image, firmaBase64 stays null, which clears the stored signature
            // and brings back the placeholder.
            string firmaBase64 = null;
            using (var ms = new MemoryStream())
            {
                var img = await _viewFirmaCorrente.SignaturePad.GetImageStreamAsync(SignaturePad.Forms.SignatureImageFormat.Png);
                if (img != null)
                {
                    img.CopyTo(ms);
                    firmaBase64 = Convert.ToBase64String(ms.ToArray());
                }
            }
            switch (_viewFirmaCorrente.Tipo)
            {
                case TipoFirma.Tecnico:
                    FirmaTecnico = firmaBase64;
                    RaisePropertyChanged(()=>FirmaTecnicoImg);
                    break;
                case TipoFirma.Cliente:
                    FirmaCliente = firmaBase64;
                    RaisePropertyChanged(()=>FirmaClienteImg);
                    break;
            }
            // Indietro pops the signature page and clears _viewFirmaCorrente.
            Indietro();
        }

        protected override DateTime GetInizio()
        {
            // Takes the day from DataInizio and the hours and minutes from OraInizio, with seconds
            // dropped: OraInizio 14:37:50 gives that day at 14:37:00.
            return new DateTime(DataInizio.Year, DataInizio.Month, DataInizio.Day, OraInizio.Hours, OraInizio.Minutes, 0);
        }

        protected override DateTime GetFine()
        {
            // Built the same way from DataFine and OraFine.
            return new DateTime(DataFine.Year, DataFine.Month, DataFine.Day, OraFine.Hours, OraFine.Minutes, 0);
        }

        protected override async Task<bool> ChiediConferma(string titolo, string messaggio, string textOk = null, string textNo = null)
        {
            // Null button texts fall back to Si and No.
            return await _page.DisplayAlert(titolo, messaggio, textOk ?? TextResources.Si, textNo ?? TextResources.No);
        }

        protected override void ExeAggiungiArticoloCustom()
        {
            var page = new AggiungiArticoloCustomPage(){Title = TextResources.NuovoArticolo};
            // The custom article page gets the same Articoli collection this report uses.
            var vm = new AggiungiArticoloCustomViewModel(Articoli, page);
            page.BindingContext = vm;
            _page.Navigation.PushAsync(page);
        }

        protected override void RefreshFirme()
        {
            // Raised for both images so the pages show signatures the base class has changed.
            RaisePropertyChanged(()=>FirmaClienteImg);
            RaisePropertyChanged(()=>FirmaTecnicoImg);
        }
    }
}
