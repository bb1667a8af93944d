/*
 * Holds an integer Id with a Nome and a Colore string.
 */
namespace ModelProject
{
    public class TipologiaStatoPagamentoClienteEsportato
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Colore { get; set; }
    }
}
