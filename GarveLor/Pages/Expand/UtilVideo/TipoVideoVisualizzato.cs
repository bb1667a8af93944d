namespace GarveLor.Pages.Expand.UtilVideo
{
    /// <summary>
    /// Tipo di video riprodotto.
    /// </summary>
    public enum TipoVideoVisualizzato
    {
        /// <summary>
        /// The numeric values are explicit, so keep them stable if they are stored or compared.
        /// </summary>
        FileLocale = 0,
        FileWeb = 1
    }
}
