/*
 * Declares the callback, taking a bool outcome, for the RicevutoTokenDevice event of
 * IProviderInfoDispositivo.
 */
namespace Interfacce
{
    public delegate void RicevutoTokenDeviceHandler(bool esito);
}
