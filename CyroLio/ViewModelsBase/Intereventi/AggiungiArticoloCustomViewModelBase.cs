/*
 * Validates a custom article typed in by the user and adds it to the article list handed in by the
 * caller. ExeAggiungi checks, in order, that Codice is not blank, that Codice is not already in
 * the list ignoring case, and that Nome is not blank. The first failure is shown through the
 * subclass's MostraMessaggio. On success it wraps a new article with quantity 1, inserts it at the
 * top of the shared collection and calls Indietro.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public abstract class AggiungiArticoloCustomViewModelBase : ViewModelBase
    {
        private readonly ObservableCollection<ArticoloViewModel> _articoli;
        /// <summary>
        /// Set on entry to ExeAggiungi and cleared only after a validation error, so after a
        /// successful add this instance refuses any further add.
        /// </summary>
        private bool _aggiuntaInElaborazione = false;

        protected abstract void Indietro();

        protected abstract Task MostraMessaggio(string titolo, string messaggio);

        protected AggiungiArticoloCustomViewModelBase(ObservableCollection<ArticoloViewModel> articoli)
        {
            _articoli = articoli ?? throw new ArgumentNullException(nameof(articoli));
        }

        public string Codice { get; set; }

        public string Nome { get; set; }

        public string Descrizione { get; set; }

        public ICommand Aggiungi
        {
            get
            {
                return new RelayCommand(ExeAggiungi, () => !_aggiuntaInElaborazione);
            }
        }

        private async void ExeAggiungi()
        {
            if (_aggiuntaInElaborazione) return; // non ha senso richiamare il metodo se è già in corso l'elaborazione
            _aggiuntaInElaborazione = true; // se entriamo due volte sarebbero più istanze di articoli create e gli articoli andrebbero persi
            var titMex = CostantiApp.ResourceManager.GetString("TitoloMessaggio_Errore");
            string mex = null;
            // The first failing check wins. With Codice "ab1" already in the list, entering "AB1"
            // gives the in-use error, and articles whose Codice is null never count as a match.
            if (string.IsNullOrWhiteSpace(Codice))
                mex = CostantiApp.ResourceManager.GetString("AggiungiArticolo_ErroreCodiceVuoto");
            else if (_articoli.Any(a => a.Codice?.Equals(Codice, StringComparison.InvariantCultureIgnoreCase) ?? false))
                mex = CostantiApp.ResourceManager.GetString("AggiungiArticolo_ErroreCodiceGiaInUso");
            else if (string.IsNullOrWhiteSpace(Nome))
                mex = CostantiApp.ResourceManager.GetString("AggiungiArticolo_ErroreNomeVuoto");

            if (mex != null)
            {
                await MostraMessaggio(titMex, mex);
                _aggiuntaInElaborazione = false;
                return;
            }
            
            // Created with Guid.Empty as its id; Descrizione is not validated and may be blank.
            var articoloModel = new ArticoloEsportato(Guid.Empty, Codice, Nome, Descrizione);
            var articolo = new ArticoloViewModel(articoloModel) { Quantita = 1 };

            // Inserting at index 0 puts the new article first in the caller's collection, which is
            // the same instance passed to the constructor.
            _articoli.Insert(0, articolo);
            Indietro();
        }
    }
}
