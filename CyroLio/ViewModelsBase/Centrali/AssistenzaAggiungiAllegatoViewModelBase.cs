/*
 * Collects the fields of one ticket attachment and, when the user confirms, appends it to a
 * collection supplied by the caller and then navigates back. The constructor keeps the caller's
 * collection reference, so an added item appears in the list the previous screen holds. Taking a
 * photo, picking one, showing messages and navigating are left to derived classes through the four
 * abstract tasks.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;

namespace CyroLio.ViewModelsBase.Centrali
{
    public abstract class AssistenzaAggiungiAllegatoViewModelBase : ViewModelBase
    {
        private ObservableCollection<AllegatoTicketEsportato> _allegati;

        protected abstract Task Indietro();
        protected abstract Task TakePhoto();
        protected abstract Task PickPhoto();
        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        protected AssistenzaAggiungiAllegatoViewModelBase(ObservableCollection<AllegatoTicketEsportato> allegati)
        {
            // The reference is stored, not a copy, so adding here changes the caller's own
            // collection.
            _allegati = allegati;
        }

        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public string Base64 { get; set; }
        public string FileNameOriginale { get; set; }
        public string Estensione { get; set; }

        public ICommand ScattaFoto => new RelayCommand(ExeScattaFoto);
        private async void ExeScattaFoto()
        {
            await TakePhoto();
        }
        public ICommand SfogliaGalleria => new RelayCommand(ExeSfogliaGalleria);
        private async void ExeSfogliaGalleria()
        {
            await PickPhoto();
        }
        public ICommand Aggiungi => new RelayCommand(ExeAggiungi);
        private async void ExeAggiungi()
        {
            // Base64 is the only required field. Empty or whitespace-only content shows a warning
            // and adds nothing, while name, description and extension may stay null.
            if (string.IsNullOrWhiteSpace(Base64))
            {
                await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Attenzione"), CostantiApp.ResourceManager.GetString("Messaggio_ScegliAllegato"));
                return;
            }
            AllegatoTicketEsportato allegato = new AllegatoTicketEsportato
            {
                Nome = this.Nome,
                Descrizione = this.Descrizione,
                FileNameOriginale = this.FileNameOriginale,
                Estensione = this.Estensione,
                Base64 = this.Base64
            };
            if (_allegati == null)
                _allegati = new ObservableCollection<AllegatoTicketEsportato>();

            _allegati.Add(allegato);
            // Navigation back happens only after the item is already in the collection.
            await Indietro();
        }
    }
}
