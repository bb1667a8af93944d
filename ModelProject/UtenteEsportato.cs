/*
 * User profile combining optional admin, operator and client ids, address and contact data, a
 * qualification code and many permission booleans, such as viewing events, tickets, interventions
 * or clients and creating tickets or custom articles. Only storage lives here: the sole
 * constructor takes no arguments, so callers set each property themselves.
 */
using System;

namespace ModelProject
{
    public class UtenteEsportato
    {
        /// <summary>
        /// Nothing here ties these three optional ids to IsOperatore or to each other; any mix can
        /// be set.
        /// </summary>
        public Guid? IdAdmin { get; set; }
        public Guid? IdOperatore { get; set; }
        public string Provincia { get; set; }
        public string Cap { get; set; }
        public Guid? IdCliente { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when never assigned.
        /// </summary>
        public int IdNumerico { get; set; }
        public string NomeCognome { get; set; }
        public string Indirizzo { get; set; }
        public string Telefono { get; set; }
        public bool IsOperatore { get; set; }
        /// <summary>
        /// Nullable, giving an unset state apart from true and false.
        /// </summary>
        public bool? IsReperibile { get; set; }
        public int Qualifica { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public string Citta { get; set; }
        public bool ComandiAbilitati { get; set; }
        public bool CreazioneCentraliAbilitata { get; set; }
        public bool PuoVisualizzareEventi { get; set; }
        public bool PuoVisualizzareInfoGruppi { get; set; }
        public bool PuoVisualizzareInfoSensori { get; set; }
        public bool PuoCreareTicket { get; set; }
        public bool PuoVisualizzareInfoTicket { get; set; }
        public bool PuoVisualizzareInfoInterventi { get; set; }
        public bool PuoVisualizzareInfoContatti { get; set; }
        public bool PuoVisualizzareInfoSensibili { get; set; }
        /// <summary>
        /// The only nullable Puo flag, so an unset value differs from an explicit false.
        /// </summary>
        public bool? PuoVisualizzareInfoClienti { get; set; }
        public bool PuoCreareInterventoDaRemoto { get; set; }
        public bool PuoVisualizzarePianificazioneColleghiDaRemoto { get; set; }
        public bool NascondiInfoAggiuntive { get; set; }
        public bool PuoVisualizzareRiepilogoIntervento { get; set; }
        public bool NecessariaPresaInCaricoPerVisualizzazioneCentrale { get; set; }
        public bool PuoCreareArticoloCustom { get; set; }
        public bool NecessariaAssegnazionePerVisualizzazioneIntervento { get; set; }
        public bool PuoVisualizzareColleghiDaRemoto { get; set; }
        public bool GestioneVeicoliAbilitata { get; set; }
        /// <summary>
        /// Nullable and independent of GestioneVeicoliAbilitata; nothing here keeps the two
        /// consistent.
        /// </summary>
        public Guid? IdVeicoloOperatore { get; set; }
        public bool HaSedeLocalizzata { get; set; }

        public UtenteEsportato()
        {
        }
    }
}
