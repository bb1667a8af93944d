using System;
using TicketEnumerazioni;

namespace ModelProject
{
    /// <summary>
    /// An intervention update; the parameterless constructor is kept so serializers can create the
    /// object.
    /// </summary>
    public class AggiornamentoInterventoEsportato
    {
        public AggiornamentoInterventoEsportato()
        {
        }

        public AggiornamentoInterventoEsportato(Guid idAggiornamento, Guid? idOperatore, string nomeOperatore,
            string messaggio, DateTime data, int stato)
        {
            IdAggiornamento = idAggiornamento;
            IdOperatore = idOperatore;
            NomeOperatore = nomeOperatore;
            Messaggio = messaggio;
            Data = data;
            Stato = stato;
        }

        /// <summary>
        /// Delegates to the int overload, so the enum and int forms always store the same value in
        /// Stato.
        /// </summary>
        public AggiornamentoInterventoEsportato(Guid idAggiornamento, Guid? idOperatore, string nomeOperatore,
            string messaggio, DateTime data, StatoIntervento statoIntervento)
            : this(idAggiornamento, idOperatore, nomeOperatore, messaggio, data, (int)statoIntervento)
        {

        }
        
        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public Guid IdAggiornamento { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public Guid? IdOperatore { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string NomeOperatore { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Messaggio { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public DateTime Data { get; set; }
        
        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public int Stato { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public StatoIntervento StatoIntervento
        {
            get => (StatoIntervento)Stato;
            set => Stato = (int)value;
        }
    }
}
