/*
 * An output with its Guid, number, name, description, status text, last status update and its list
 * of Comando entries. ToString joins Numero and Nome with a bullet, and the computed Colore, left
 * out of JSON, picks a palette colour from NascondiStato and Stato.
 */
using Newtonsoft.Json;
using ModelProject.Bidirezionalita;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ModelProject
{
    public class UscitaEsportata
    {
        #region Public
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// Valori tipici sono "A" e "E". Attenzione che normalmente sono convenzionati al contrario.
        /// </summary>
        public string Stato { get; set; }
        public DateTime? UltimoAggiornamentoStato { get; set; }
        /// <summary>
        /// Not set by the full constructor, so it stays false unless assigned later.
        /// </summary>
        public bool NascondiStato { get; set; }
        public List<Comando> Comandi { get; set; }
        #endregion

        #region Constructors
        public UscitaEsportata()
        {
        }
        /// <summary>
        /// Sets every property except NascondiStato; the comandi list is stored as the same
        /// instance.
        /// </summary>
        public UscitaEsportata(Guid id, string nome, string descrizione, string numero, string stato, DateTime? ultimoAggiornamentoStato, List<Comando> comandi)
        {
            Id = id;
            Nome = nome;
            Descrizione = descrizione;
            Numero = numero;
            Stato = stato;
            UltimoAggiornamentoStato= ultimoAggiornamentoStato;
            Comandi = comandi;
        }
        #endregion

        #region Override delle funzioni di libreria
        public override string ToString()
        {
            // Null parts join as empty text, e.g. Numero "3" with a null Nome gives "3 • ".
            string stringa = Numero + " • " + Nome;
            return stringa;
        }
        #endregion

        #region Properties calcolate
        /// <summary>
        /// Derived only, and ignored by Json.NET so it is not written out with the other
        /// properties.
        /// </summary>
        [JsonIgnore]
        public string Colore
        {
            get
            {
                if (NascondiStato)
                {
                    // Gray takes priority whenever NascondiStato is true, whatever Stato holds.
                    return PaletteStd.Gray;
                }

                switch (Stato)
                {
                    // Null and "E" both give Red; the match is case-sensitive, so "e" or "A" falls
                    // to the Green default.
                    case null:
                    case "E":
                        return PaletteStd.Red;
                    default:
                        return PaletteStd.Green;
                }
            }
        }
        #endregion
    }
}
