/*
 * Holds a received notification: a message, a title and an InfoApertura string. Instances are
 * passed to NotificaRicevutaHandler.
 */
namespace Interfacce
{
    public class NotificaRicevuta
    {
        #region Proprietà principali
        public string Messaggio { get; set; }
        #endregion  Proprietà principali

        #region Proprietà di routing
        public string Titolo { get; set; }
        public string InfoApertura { get; set; }
        #endregion  Proprietà di routing
    }
}
