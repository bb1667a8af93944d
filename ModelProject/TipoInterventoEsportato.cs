/*
 * Pairs an integer Id and Nome with an optional default priority; ToString returns Nome.
 */
namespace ModelProject
{
    public class TipoInterventoEsportato
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int? PrioritaDefault { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public TicketEnumerazioni.EnumPriorita EnumPrioritaDefault
        {
            get
            {
                // A null PrioritaDefault reads as Media. Setting the enum stores its integer, so
                // PrioritaDefault is non-null from then on.
                return PrioritaDefault == null ? TicketEnumerazioni.EnumPriorita.Media : (TicketEnumerazioni.EnumPriorita)PrioritaDefault.Value;
            }

            set
            {
                PrioritaDefault = (int)value;
            }
        }

        public override string ToString()
        {
            return this.Nome;
        }
    }
}
