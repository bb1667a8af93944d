using System;
using Newtonsoft.Json;

namespace ModelProject
{
    /// <summary>
    /// Customer record as exported to the app.
    /// </summary>
    public class ClienteEsportato
    {
        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public int Numero { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Indirizzo { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Citta { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string CAP { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Provincia { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Civico { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Localita { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Nazione { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Telefono { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string CodiceFiscale { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string PartitaIva { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string SitoWeb { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Pec { get; set; }
        public int? StatoPagamenti { get; set; }
        /// <summary>
        /// Holds both a raw nullable code and a typed status; nothing here keeps the two in step.
        /// </summary>
        public TipologiaStatoPagamentoClienteEsportato StatoPagamento { get; set; }
        public double? Latitudine { get; set; }
        public double? Longitudine { get; set; }

        public override string ToString()
        {
            return Nome;
        }

        /// <summary>
        /// Non serializzata
        /// </summary>
        [JsonIgnore]
        public string NumeroNome => Numero == 0 ? Nome : $"{Numero} • {Nome}";

        /// <summary>
        /// Joins only the parts that are present, adding separators only after existing text.
        /// Example: Indirizzo "Via Roma", Civico "5", CAP "00100", Citta "Roma", Provincia "RM"
        /// gives "Via Roma 5, 00100, Roma (RM)".
        /// </summary>
        public string IndirizzoCompleto
        {
            get
            {
                string indirizzoCompleto = !string.IsNullOrEmpty(Indirizzo) ? Indirizzo : string.Empty;

                // Civico, CAP and Localita are skipped when whitespace-only, but Indirizzo, Citta,
                // Provincia and Nazione are skipped only when null or empty.
                if (!string.IsNullOrWhiteSpace(Civico))
                {
                    if (!string.IsNullOrEmpty(indirizzoCompleto))
                        indirizzoCompleto += " ";
                    indirizzoCompleto += Civico;
                }

                if (!string.IsNullOrWhiteSpace(CAP))
                {
                    if (!string.IsNullOrEmpty(indirizzoCompleto))
                        indirizzoCompleto += ", ";
                    indirizzoCompleto += CAP;
                }

                if (!string.IsNullOrWhiteSpace(Localita))
                {
                    if (!string.IsNullOrEmpty(indirizzoCompleto))
                        indirizzoCompleto += ", ";
                    indirizzoCompleto += Localita;
                }

                if (!string.IsNullOrEmpty(Citta))
                {
                    if (!string.IsNullOrEmpty(indirizzoCompleto))
                        indirizzoCompleto += ", ";
                    indirizzoCompleto += Citta;
                }

                // Provincia is appended with no leading-text check, so with every earlier part
                // empty the result starts with " (".
                if (!string.IsNullOrEmpty(Provincia))
                    indirizzoCompleto += " (" + Provincia + ")";

                if (!string.IsNullOrEmpty(Nazione))
                {
                    if (!string.IsNullOrEmpty(indirizzoCompleto))
                        indirizzoCompleto += ", ";
                    indirizzoCompleto += Nazione;
                }

                return indirizzoCompleto;
            }
        }
    }
}
