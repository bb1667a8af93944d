/*
 * Carries a nullable integer Id and a Nome string, with no behaviour.
 */
namespace ModelProject
{
    public class CausaleInterventoEsportata
    {
        public int? Id { get; set; }
        public string Nome { get; set; }
    }
}
