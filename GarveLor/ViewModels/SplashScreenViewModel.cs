using CyroLio.ViewModelsBase;

namespace GarveLor.ViewModels
{
    /// <summary>
    /// Splash screen shared through CostantiApp.SplashScreenViewModel; its two buttons appear only
    /// after the automatic sign-in failed.
    /// </summary>
    public class SplashScreenViewModel : SplashScreenViewModelBase
    {
        public SplashScreenViewModel()
        {
        }

        /// <summary>
        /// Opens the login page with the saved company and username already filled in.
        /// </summary>
        protected override void ExeAccedi()
        {
            App.CurrentApp.CreaFinestraLogin(true);
        }

        protected override async void ExeRiprovaAccesso()
        {
            await (App.CurrentApp.SelezioneInCorso = App.CurrentApp.EseguiSelezioneFinestra(App.UnitOfWork));
        }
    }
}
