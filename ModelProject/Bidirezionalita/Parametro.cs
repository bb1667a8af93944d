/*
 * A single name and value string pair, held in Comando's Parametri list.
 */
using System.Xml.Serialization;

namespace ModelProject.Bidirezionalita
{
    public class Parametro
    {
        public string Nome { get; set; }
        public string Valore { get; set; }
    }
}
