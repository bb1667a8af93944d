/*
 * A user identified by a numeric id, its hexadecimal text and a name; ToString shows the hex id
 * and name joined by a bullet.
 */
namespace ModelProject
{
    public class UtenteCentraleEsportato
    {
        public int IdNumerico { get; set; }
        public string IdNumericoHex { get; set; }
        public string Nome { get; set; }

        public UtenteCentraleEsportato()
        {
        }
        public UtenteCentraleEsportato(int idNumerico, string nome, string idNumericoHex = null)
        {
            IdNumerico = idNumerico;
            // Without an explicit value, uses uppercase hex with no padding, e.g. 255 gives "FF".
            IdNumericoHex = idNumericoHex ?? idNumerico.ToString("X");
            Nome = nome;
        }

        public override string ToString()
        {
            // Recomputes the hex when IdNumericoHex is null, as after the parameterless
            // constructor.
            string ritorno = (IdNumericoHex ?? IdNumerico.ToString("X")) + " • " + Nome;
            return ritorno;
        }
    }
}
