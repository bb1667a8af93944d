using System;
using Newtonsoft.Json;

namespace ModelProject
{
    /// <summary>
    /// Full panel detail as exported to the app; the PuoVisualizzare flags say which sections of
    /// the detail the app may show.
    /// </summary>
    public class CentraleEsportata
    {
        public Guid IdCentrale { get; set; }
        public string Nome { get; set; }
        public string IdNumerico { get; set; }
        public string Indirizzo { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public Guid? IdCliente { get; set; }
        public string Citta { get; set; }
        public string Provincia { get; set; }
        public bool IsCongelata { get; set; }
        public bool IsContrattoAttivo { get; set; }
        public bool IsComandiAbilitati { get; set; }
        public int TipoCentrale { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string IndirizzoCompleto { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string NomeCliente { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string NomeCentrale { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public DateTime? UltimaTrasmissioneNew { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public bool IsAlive { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string NomeContratto { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public bool TestMode { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Modello { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string CodiceInstallatore { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public double? Latitudine { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public double? Longitudine { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Cap { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public DateTime UltimaTrasmissione { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string TipologieImpianto { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string TipologieContratti { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public bool ContieneTelecamere { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public int? IdModelloCentrale { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public int? IdPerifericaComunicazione { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string PerifericaComunicazione { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string LinkGestione { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public bool ContrattoNonValido { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Localita { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Civico { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Nazione { get; set; }
        public DateTime? ScadenzaRadio { get; set; }
        public DateTime? ScadenzaSim { get; set; }
        public DateTime? ScadenzaBatteria { get; set; }
        /// <summary>
        /// Battery article whose expiry is given by ScadenzaBatteria.
        /// </summary>
        public ArticoloEsportato Batteria { get; set; }
        public bool PuoVisualizzareEventi { get; set; }
        public bool PuoVisualizzareInfoGruppi { get; set; }
        public bool PuoVisualizzareInfoSensori { get; set; }
        public bool PuoVisualizzareInfoTicket { get; set; }
        public bool PuoVisualizzareInfoInterventi { get; set; }
        public bool PuoVisualizzareInfoContatti { get; set; }
        public bool PuoVisualizzareInfoSensibili { get; set; }
        public bool PuoVisualizzareInfoClienti { get; set; }

        /// <summary>
        /// Displaying usage
        /// </summary>
        public string Cliente => NomeCliente ?? "Anagrafica non presente";

        /// <summary>
        /// A detailed string representation of the object
        /// </summary>
        public string Stringa => IdNumerico + " • " + Cliente;

        public override string ToString()
        {
            return Stringa;
        }
    }
}
