/*
 * Wraps one ManutenzioneEsportata for a bindable list, reading Descrizione straight from it and
 * adding an IsSelezionato flag that raises change notification. The flag lives only in this
 * wrapper. Model hands back the same wrapped object, so a caller can collect the models of the
 * selected items.
 */
using GalaSoft.MvvmLight;
using ModelProject;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public class ManutenzioneViewModel : ViewModelBase
    {
        private readonly ManutenzioneEsportata _manutenzione;
        private bool _isSelezionato;

        public ManutenzioneViewModel(ManutenzioneEsportata manutenzione)
        {
            _manutenzione = manutenzione;
        }

        public string Descrizione
        {
            get { return _manutenzione.Descrizione; }
        }

        public bool IsSelezionato
        {
            get
            {
                return _isSelezionato;
            }
            set
            {
                if (_isSelezionato == value)
                {
                    return;
                }

                _isSelezionato = value;
                RaisePropertyChanged("IsSelezionato");
            }
        }

        public ManutenzioneEsportata Model
        {
            get
            {
                return _manutenzione;
            }
        }
    }
}
