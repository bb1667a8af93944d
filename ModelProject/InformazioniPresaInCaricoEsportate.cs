/*
 * Two flags: whether the user takes part and whether they are responsible.
 */
namespace ModelProject
{
    public class InformazioniPresaInCaricoEsportate
    {
        public bool Partecipante { get; set; }
        public bool Responsabile { get; set; }
    }
}
