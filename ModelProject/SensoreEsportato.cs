/*
 * Holds one sensor's identity, type, current state code, last state update time and its list of
 * commands. The full constructor copies each argument and stores the Comandi list reference as
 * given. Colore maps the state to a PaletteStd hex colour and is excluded from Newtonsoft JSON;
 * ToString joins Numero and Nome.
 */
using ModelProject.Bidirezionalita;
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class SensoreEsportato
    {
        public SensoreEsportato()
        {
        }

        public SensoreEsportato(Guid id, string numero, string nome, string tipo, string stato, DateTime? ultimoAggiornamentoStato, List<Comando> comandi, bool nascondiStato)
        {
            this.Id = id;
            this.Numero = numero;
            this.Nome = nome;
            this.Tipo = tipo;
            this.Stato = stato;
            this.UltimoAggiornamentoStato = ultimoAggiornamentoStato;
            this.Comandi = comandi;
            this.NascondiStato = nascondiStato;
        }

        public Guid Id { get; set; }
        public string Numero { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }
        public string Stato { get; set; }
        public DateTime? UltimoAggiornamentoStato { get; set; }
        public bool NascondiStato { get; set; }
        public List<Comando> Comandi { get; set; }

        /// <summary>
        /// Example: Numero "3" and Nome "X" give "3 • X"; a null part becomes empty text.
        /// </summary>
        public override string ToString()
        {
            return Numero + " • " + Nome;
        }

        [Newtonsoft.Json.JsonIgnore]
        public string Colore
        {
            get
            {
                // NascondiStato takes precedence, giving gray whatever Stato holds.
                if (this.NascondiStato)
                    return PaletteStd.Gray;

                // A null state reads as Green, the same as "R".
                if (this.Stato == null)
                    return PaletteStd.Green;

                // Matching is exact and case-sensitive, so "o" or "O " falls to the default
                // branch.
                switch (this.Stato)
                {
                    case "O":
                        return PaletteStd.Yellow;
                    case "R":
                        return PaletteStd.Green;
                    case "S":
                    case "X":
                        return PaletteStd.Gray;
                    case "T":
                        return PaletteStd.Orange;
                    case "G":
                        return PaletteStd.DarkRed;
                    case "U":
                        return PaletteStd.Blue;
                    case "L":
                        return PaletteStd.Purple;
                    // Any other code, including an empty string, gives Red.
                    default:
                        return PaletteStd.Red;
                }
            }
        }
    }
}
