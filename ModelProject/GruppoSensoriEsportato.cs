/*
 * Sensor group export with its sensors, state text, panel id and command list. ToString gives
 * "Numero • Nome", and Colore maps the state to a PaletteStd colour.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using JalleNix;

namespace ModelProject
{
    public class GruppoSensoriEsportato
    {
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public string Numero { get; set; }
        public List<SensoreEsportato> Sensori { get; set; }
        public string Stato { get; set; }
        public DateTime? UltimoAggiornamentoStato { get; set; }
        public Guid IdCentrale { get; set; }
        public bool NascondiStato { get; set; }
        public List<Bidirezionalita.Comando> Comandi { get; set; }

        public override string ToString()
        {
            return Numero + " • " + Nome;
        }

        /// <summary>
        /// Not serialized. Hidden state gives gray and a null Stato gives green; otherwise "R"
        /// gives green and any other text gives red, so Stato "A" shows red.
        /// </summary>
        [JsonIgnore]
        public string Colore
        {
            get
            {
                if (NascondiStato)
                    return PaletteStd.Gray;
                if (Stato != null)
                    return Stato == "R" ? PaletteStd.Green : PaletteStd.Red;
                return PaletteStd.Green;
            }
        }
    }
}
