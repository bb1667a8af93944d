/*
 * Collects diagnostic messages from the data layer through two WriteLine overloads, one
 * format-based and one taking any object.
 */
namespace MobileDAL
{
    /// <summary>
    /// aiuta il debug
    /// </summary>
    public static class DebugHelper
    {
        public static void WriteLine(string format, params object[] args)
        {
        }

        public static void WriteLine(object args)
        {
        }
    }

}
