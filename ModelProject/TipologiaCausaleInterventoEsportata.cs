/*
 * Holds an integer Id with a Nome and a Descrizione string.
 */
namespace ModelProject
{
    public class TipologiaCausaleInterventoEsportata
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Descrizione { get; set; }
    }
}
