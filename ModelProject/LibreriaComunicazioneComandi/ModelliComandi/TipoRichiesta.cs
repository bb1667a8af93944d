/*
 * Two request kinds, CreazioneCentrale and ModificaPeriferica, with implicit values 0 and 1.
 */
namespace LibreriaComunicazioneComandi.ModelliComandi
{
    public enum TipoRichiesta
    {
        CreazioneCentrale,
        ModificaPeriferica
    }
}
