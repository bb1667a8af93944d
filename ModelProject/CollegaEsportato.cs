using System;
using JalleNix;

namespace ModelProject
{
    /// <summary>
    /// Rappresenta un collega serializzato con le info necessarie all'app
    /// </summary>
    public class CollegaEsportato
    {
        public string Username { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Only meaningful when IsLocalizzato is true.
        /// </summary>
        public double Distanza { get; set; }
        public DateTime UltimoAggiornamento { get; set; }
        public string NumeroTelefono { get; set; }
        public Guid IdOperatore { get; set; }
        public bool IsReperibile { get; set; }
        public TipoPermessoOperatore? PermessoAttuale { get; set; }
        public bool HaSedeLocalizzata { get; set; }

        /// <summary>
        /// If the last update value is not the default value then set the Localizzato to true
        /// </summary>
        public bool IsLocalizzato => UltimoAggiornamento != default(DateTime);
    }
}
