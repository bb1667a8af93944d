using System;
using TicketEnumerazioni;

namespace ModelProject
{
    /// <summary>
    /// Colleague assigned to an intervention report, with hours worked and how the distance should
    /// be calculated.
    /// </summary>
    public class CollegaRelazioneSerializzabile
    {
        /// <summary>
        /// Ore and TipoCalcoloKm may be null when they are not set.
        /// </summary>
        public CollegaRelazioneSerializzabile(Guid idOperatore, string username, string nome, double? ore,
            CalcolaDistanza? tipoCalcoloKm, bool ignoraSedeOperatore)
        {
            IdOperatore = idOperatore;
            Username = username;
            Nome = nome;
            Ore = ore;
            TipoCalcoloKm = tipoCalcoloKm;
            IgnoraSedeOperatore = ignoraSedeOperatore;
        }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public Guid IdOperatore { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public double? Ore { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public CalcolaDistanza? TipoCalcoloKm { get; set; }

        /// <summary>
        /// Keep a public set for serialization of the object
        /// </summary>
        public bool IgnoraSedeOperatore { get; set; }

        /// <summary>
        /// Parameterless constructor kept for serializers.
        /// </summary>
        public CollegaRelazioneSerializzabile()
        {
        }
    }
}
