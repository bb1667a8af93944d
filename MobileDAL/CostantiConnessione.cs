/*
 * Holds connection constants: a fixed code and a debug host left null.
 */
namespace MobileDAL
{
    public static class CostantiConnessione
    {
        public const string CodiceMagico = "<CODICE_MAGICO>";
        public const string HostDebug = null;
    }
}
