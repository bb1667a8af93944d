/*
 * Declares the parameterless, void callback signature used by the AziendeAggiornate event of
 * IRepositoryAziende.
 */
namespace Interfacce
{
    public delegate void AziendeAggiornateHandler();
}
