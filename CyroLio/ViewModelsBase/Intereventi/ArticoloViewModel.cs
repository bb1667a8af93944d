/*
 * Wraps an exported article so it can be picked in a list. It exposes the article's read-only
 * fields and keeps a selected flag and a quantity in step: ticking the item sets the quantity to
 * 1, unticking sets it to 0, and any nonzero quantity selects it.
 */
using ModelProject;
using GalaSoft.MvvmLight;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public class ArticoloViewModel : ViewModelBase
    {
        private readonly ArticoloEsportato _articolo;
        private bool _isSelezionato;
        private double _quantita;
        private bool _bloc;

        public ArticoloViewModel(ArticoloEsportato articolo)
        {
            _articolo = articolo;
        }

        public string Codice => _articolo.Codice;
        public string CodiceNome => _articolo.CodiceNome;
        public string Nome => _articolo.Nome;
        public string Descrizione => _articolo.Descrizione;

        public bool IsSelezionato
        {
            get => _isSelezionato;
            set
            {
                if (_isSelezionato == value) return;
                _isSelezionato = value;
                RaisePropertyChanged(nameof(IsSelezionato));
                // _bloc is set while one setter writes the other property, so the inner setter
                // raises its own change and returns without writing back. For example, setting
                // Quantita to 3 selects the item, and IsSelezionato then leaves the quantity at 3
                // rather than resetting it to 1.
                if (_bloc) return;
                _bloc = true;
                Quantita = value ? 1 : 0;
                _bloc = false;
            }
        }

        public double Quantita
        {
            get => _quantita;
            set
            {
                if (_quantita == value) return;
                _quantita = value;
                RaisePropertyChanged(nameof(Quantita));
                if (_bloc) return;
                _bloc = true;
                IsSelezionato = value != 0;
                _bloc = false;
            }
        }

        public System.Guid Id => _articolo.IdArticolo;

        public ArticoloEsportato GetArticoloEsportato()
        {
            return _articolo;
        }
    }
}
