/*
 * Declares one generic operation that turns a JSON string into an instance of the type T chosen by
 * the caller.
 */
namespace Interfacce
{
    public interface IJsonConverter
    {
        #region Metodi per serializzazione/deserializzazione

        #region Metodi per oggetti
        T GetObjectDeserialized<T>(string json);
        #endregion  Metodi per oggetti
        #endregion  Metodi per serializzazione/deserializzazione
    }
}
