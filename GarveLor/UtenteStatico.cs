using CyroLio;

namespace GarveLor
{
    /// <summary>
    /// Rights of the logged-in user read by the XAML through x:Static.
    /// </summary>
    public static class UtenteStatico
    {
        public static bool PuoVisualizzareInfoGruppi => CostantiApp.Utente.PuoVisualizzareInfoGruppi;
        public static bool PuoVisualizzareInfoSensori => CostantiApp.Utente.PuoVisualizzareInfoSensori;
    }
}
