/*
 * Base view model for a splash screen that exposes a login-visibility flag, a status text and two
 * commands, Accedi and RiprovaAccesso, whose actions subclasses implement. Each property setter
 * raises a change notification only when the value actually changes.
 */
using GalaSoft.MvvmLight;
using System.Windows.Input;
using ModelProject;
using GalaSoft.MvvmLight.Command;

namespace CyroLio.ViewModelsBase
{
    public abstract class SplashScreenViewModelBase : ViewModelBase
    {
        #region Constructors

        private bool _loginVisibile;

        /// <summary>
        /// Both commands are created once here and bound to the abstract handlers, so subclasses
        /// only supply ExeAccedi and ExeRiprovaAccesso. Neither command has an execute condition,
        /// so both stay enabled.
        /// </summary>
        protected SplashScreenViewModelBase()
        {
            Accedi = new RelayCommand(ExeAccedi);
            RiprovaAccesso = new RelayCommand(ExeRiprovaAccesso);
        }
        #endregion

        #region Properties
        
        public bool LoginVisibile
        {
            get
            {
                return _loginVisibile;
            }
            set
            {
                if (_loginVisibile == value)
                    return;
                _loginVisibile = value;
                RaisePropertyChanged(()=> LoginVisibile);
            }
        }

        private string _testo;
        public string Testo
        {
            get
            {
                return _testo;
            }
            set
            {
                if (_testo == value)
                    return;
                _testo = value;
                RaisePropertyChanged(() => Testo);
            }
        }

        public ICommand Accedi { get; private set; }
        public ICommand RiprovaAccesso { get; private set; }
        #endregion

        #region Abstract Methods

        protected abstract void ExeAccedi();
        protected abstract void ExeRiprovaAccesso();
        #endregion
    }
}
