/*
 * Named contact value with an integer Tipo code, set one by one or through the three-argument
 * constructor.
 */
namespace ModelProject
{
    public class ContattoEsportato
    {
        public string Nome { get; set; }
        public string Contatto { get; set; }
        public int Tipo { get; set; }

        public ContattoEsportato()
        {
        }

        public ContattoEsportato(string nome, string contatto, int tipo)
        {
            Nome = nome;
            Contatto = contatto;
            Tipo = tipo;
        }
    }
}
