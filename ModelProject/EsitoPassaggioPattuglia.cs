/*
 * Outcome of saving a patrol pass: saved flag, error and message.
 */
namespace ModelProject
{
    public class EsitoPassaggioPattuglia
    {
        public bool Salvato { get; set; }
        public string Errore { get; set; }
        public string Messaggio { get; set; }
    }
}
