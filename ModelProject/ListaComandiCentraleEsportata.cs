/*
 * Pairs an IdCentrale Guid with an integer TipoComando, a command name and two string parameters.
 */
using System;

namespace ModelProject
{
    public class ListaComandiCentraleEsportata
    {
        public Guid IdCentrale { get; set; }
        public int TipoComando { get; set; }
        public string NomeComando { get; set; }
        public string ParametroPrimo { get; set; }
        public string ParametroSecondo { get; set; }
    }
}
