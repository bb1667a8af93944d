/*
 * Pairs IdUtenteComandi with a name and an IdCentrale; ToString returns the name.
 */
using System;

namespace ModelProject
{
    public class UtenteComandiEsportato
    {
        public Guid IdUtenteComandi { get; set; }
        public string Nome { get; set; }
        public Guid IdCentrale { get; set; }

        public override string ToString()
        {
            return Nome;
        }
    }
}
