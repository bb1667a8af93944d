/*
 * Declares the notification callback; unlike the other handlers in this namespace, it returns a
 * bool to whoever raises it.
 */
namespace Interfacce
{
    public delegate bool NotificaRicevutaHandler(NotificaRicevuta notifica);
}
