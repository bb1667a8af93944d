namespace ModelProject
{
    public class AziendaEsportata
    {
        public string Nome { get; set; }
        public string Indirizzo { get; set; }
        public int VersioneProtocollo { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string IndirizzoPrecedente { get; set; }

        /// <summary>
        /// Returns Nome, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Nome;
        }
    }
}
