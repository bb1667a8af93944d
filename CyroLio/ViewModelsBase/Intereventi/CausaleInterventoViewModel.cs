/*
 * Wraps an intervention cause model so it can be picked in a list. It passes through the cause's
 * id, name and description, and holds a selected flag that notifies only on a real change.
 */
using ModelProject;
using GalaSoft.MvvmLight;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public class CausaleInterventoViewModel : ViewModelBase
    {
        private bool _isSelezionato;

        /// <summary>
        /// The wrapped model is kept so callers can read back the selected causes' source objects.
        /// </summary>
        public TipologiaCausaleInterventoEsportata Model { get; }

        public CausaleInterventoViewModel(TipologiaCausaleInterventoEsportata causale)
        {
            Model = causale;
        }


        public bool IsSelezionato
        {
            get => _isSelezionato;
            set
            {
                if (_isSelezionato == value) return;
                _isSelezionato = value;
                RaisePropertyChanged(nameof(IsSelezionato));
            }
        }

        public int Id => Model.Id;
        public string Nome => Model.Nome;
        public string Descrizione => Model.Descrizione;
    }
}
