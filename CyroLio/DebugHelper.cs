/// <summary>
/// Questa classe viene utilizzata per il debug
/// </summary>
public static class DebugHelper {
    /// <summary>
    /// Questo metodo viene utilizzato per la scrittura su debug
    /// </summary>
    public static void WriteLine(string format, params object[] args) {
    }

    /// <summary>
    /// Questo metodo viene utilizzato per la scrittura su debug
    /// </summary>
    public static void WriteLine(object args) {
    }
}
