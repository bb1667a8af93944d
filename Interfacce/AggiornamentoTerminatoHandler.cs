/*
 * Declares a parameterless, void callback signature for signalling that an update has ended.
 */
namespace Interfacce
{
    public delegate void AggiornamentoTerminatoHandler();
}
