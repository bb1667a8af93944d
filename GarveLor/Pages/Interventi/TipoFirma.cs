/*
 * Values start at 1, so a default zero matches neither Tecnico nor Cliente.
 */
namespace GarveLor.Pages.Interventi
{
    public enum TipoFirma
    {
        Tecnico = 1,
        Cliente = 2
    }
}
