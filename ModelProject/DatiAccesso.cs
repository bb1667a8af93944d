namespace ModelProject
{
    /// <summary>
    /// A data object containing the variables needed for authenticating the user
    /// </summary>
    public class DatiAccesso
    {
        public string Username { get; set; }
        public int Protocollo { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Holds credentials and tokens in plain properties, so wherever this object is persisted,
        /// they are stored as well.
        /// </summary>
        public string RefreshToken { get; set; }
        public string AccessToken { get; set; }
        public string Host { get; set; }
        public string NomeAzienda { get; set; }

        /// <summary>
        /// Likely no one will need this, used as flag to distinguish between saved credentials or new ones
        /// </summary>
        public bool Salvate { get; set; }
        
        /// <summary>
        /// Null when the role is not yet known.
        /// </summary>
        public bool? IsOperatore { get; set; }
    }
}
