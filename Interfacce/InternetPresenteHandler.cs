/*
 * Declares the callback for IUnitOfWork.InternetPresente, which carries a single bool.
 */
namespace Interfacce
{
    public delegate void InternetPresenteHandler(bool internet);
}
