using System;
using Newtonsoft.Json;
using TicketEnumerazioni;

namespace ModelProject
{
    /// <summary>
    /// Rappresenta le informazioni sulla distanza di un operatore fromnte a un intervento
    /// </summary>
    public class InformazioniDistanzaEsportate
    {
        public Guid? IdOperatore { get; set; }

        /// <summary>
        /// Se esiste rappresenta una ricerca della distanza dalla sede dell operatore all'intervento
        /// </summary>
        public InformazioniPercorsoEsportate DaSede { get; set; }

        /// <summary>
        /// Se esiste rappresenta le informazioni sul percorso dall'intervento precedente sulla sede dell'operatore
        /// </summary>
        public InformazioniPercorsoEsportate DaInterventoPrecedente { get; set; }

        /// <summary>
        /// Se esiste rappresenta le informazioni sul percorso avendo effettuato una chiamata remota a questo servizio
        /// </summary>
        public InformazioniPercorsoEsportate Richieste { get; set; }

        /// <summary>
        /// Overwrites every field; a null info clears all four to null.
        /// </summary>
        public void Update(InformazioniDistanzaEsportate info)
        {
            this.IdOperatore = info?.IdOperatore;            
            this.DaSede = info?.DaSede;            
            this.DaInterventoPrecedente = info?.DaInterventoPrecedente;            
            this.Richieste = info?.Richieste;
        }
    }

    /// <summary>
    /// Km and Secondi default to 0 when no route is computed.
    /// </summary>
    public class InformazioniPercorsoEsportate
    {
        /// <summary>
        /// Distanza in km
        /// </summary>
        public double Km { get; set; }

        /// <summary>
        /// Durata in secondi del viaggio m
        /// </summary>
        public int Secondi { get; set; }
    }
}
