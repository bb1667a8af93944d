/*
 * Declares the callback, taking a bool outcome, for the InviatoTokenDevice event of
 * IProviderInfoDispositivo.
 */
namespace Interfacce
{
    public delegate void InviatoTokenDeviceHandler(bool esito);
}
