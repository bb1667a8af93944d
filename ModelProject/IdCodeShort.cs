/*
 * Pairs an integer event code with its event name.
 */
namespace ModelProject
{
    public class IdCodeShort
    {
        public int Codice { get; set; }
        public string NomeEvento { get; set; }
    }
}
