/*
 * Pairs an integer Id with a Nome, set by the constructor or the properties. ToString returns
 * Nome, so formatting the object shows the name, or null when Nome is unset.
 */
namespace ModelProject
{
    public class ModelloCentraleEsportato
    {
        public ModelloCentraleEsportato()
        {

        }

        public ModelloCentraleEsportato(int id, string nome)
        {
            this.Id = id;
            this.Nome = nome;
        }

        public int Id { get; set; }
        public string Nome { get; set; }

        public override string ToString()
        {
            return this.Nome;
        }
    }
}
