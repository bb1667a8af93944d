/*
 * Describes a communication peripheral type as a set of Visualizza flags, one per field such as
 * username, password, code, port, IMEI, serial, mass query, static IP, ignore events, APN, message
 * centre and phone, with default values for some of these fields. Instances come either from the
 * parameterless constructor plus setters, or from the full constructor, which copies every
 * argument and stores a missing port as -1. ToString returns Nome alone.
 */
namespace ModelProject
{
    public class TipoPerifericaComunicazioneEsportata
    {
        #region Public
        #region Properties
        public int Id { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// -1 when the full constructor received a null port; a parameterless instance leaves it at
        /// 0, so the two paths give different values for an absent port.
        /// </summary>
        public int PortaDefault { get; set; }
        public bool VisualizzaUsername { get; set; }
        public string UsernameDefault { get; set; }
        public bool VisualizzaPassword { get; set; }
        public string PasswordDefault { get; set; }
        public bool VisualizzaCodice { get; set; }
        public bool VisualizzaPorta { get; set; }
        public bool VisualizzaImei { get; set; }
        public string ImeiDefault { get; set; }
        public bool VisualizzaSeriale { get; set; }
        public string SerialeDefault { get; set; }
        public bool VisualizzaInterrogazioneMassiva { get; set; }
        public bool InterrogazioneMassivaDefault { get; set; }
        public bool VisualizzaIpStatico { get; set; }
        public bool VisualizzaIgnoraEventi { get; set; }
        public bool VisualizzaApn { get; set; }
        public string ApnDefault { get; set; }
        public bool VisualizzaCentroMessaggi { get; set; }
        public string CentroMessaggiDefault { get; set; }
        public bool VisualizzaTelefonoCentrale { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves all flags false, all strings null and PortaDefault at 0.
        /// </summary>
        public TipoPerifericaComunicazioneEsportata()
        {
        }

        /// <summary>
        /// Many adjacent parameters share the bool or string type, so swapping two of them still
        /// compiles and silently sets the wrong property; keep the argument order aligned with the
        /// assignments below. visualizzaInterrMassiva feeds VisualizzaInterrogazioneMassiva.
        /// </summary>
        public TipoPerifericaComunicazioneEsportata(int id, string nome, int? portaDefault, bool visualizzaUsername, string usernameDefault, bool visualizzaPassword, string passwordDefault, bool visualizzaCodice, bool visualizzaPorta, bool visualizzaImei, string imeiDefault, bool visualizzaSeriale, string serialeDefault, bool visualizzaInterrMassiva, bool interrogazioneMassivaDefault, bool visualizzaIpStatico, bool visualizzaIgnoraEventi, bool visualizzaApn, string apnDefault, bool visualizzaCentroMessaggi, string centroMessaggiDefault, bool visualizzaTelefonoCentrale)
        {
            Id = id;
            Nome = nome;
            // A null port becomes -1, e.g. null gives -1 while 5000 stays 5000.
            PortaDefault = portaDefault.HasValue ? portaDefault.Value : -1;
            VisualizzaUsername = visualizzaUsername;
            UsernameDefault = usernameDefault;
            VisualizzaPassword = visualizzaPassword;
            PasswordDefault = passwordDefault;
            VisualizzaCodice = visualizzaCodice;
            VisualizzaPorta = visualizzaPorta;
            VisualizzaImei = visualizzaImei;
            ImeiDefault = imeiDefault;
            VisualizzaSeriale = visualizzaSeriale;
            SerialeDefault = serialeDefault;
            VisualizzaInterrogazioneMassiva = visualizzaInterrMassiva;
            InterrogazioneMassivaDefault = interrogazioneMassivaDefault;
            VisualizzaIpStatico = visualizzaIpStatico;
            VisualizzaIgnoraEventi = visualizzaIgnoraEventi;
            VisualizzaApn = visualizzaApn;
            ApnDefault = apnDefault;
            VisualizzaCentroMessaggi = visualizzaCentroMessaggi;
            CentroMessaggiDefault = centroMessaggiDefault;
            VisualizzaTelefonoCentrale = visualizzaTelefonoCentrale;
        }
        #endregion
        #region Override delle funzioni di libreria
        /// <summary>
        /// Returns Nome as is, so an instance with no name yields null.
        /// </summary>
        public override string ToString()
        {
            return Nome;
        }
        #endregion
        #endregion
    }
}
