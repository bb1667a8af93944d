/*
 * Wraps a colleague record for display, covering distance, how fresh the last position fix is and
 * a relative-age label, plus the flag that marks the user's own entry.
 */
using System;
using GalaSoft.MvvmLight;
using ModelProject;
using JalleNix;

namespace CyroLio.ViewModelsBase.Centrali.Colleghi
{
    public class CollegaViewModel : ViewModelBase
    {
        /// <summary>
        /// Hours a position counts as current: with an update at 09:00, PosizioneAggiornata stays
        /// true until 15:00.
        /// </summary>
        private const int oreFuori = 6;
        private readonly CollegaEsportato _collega;

        public CollegaViewModel(CollegaEsportato collega, bool sonoIo = false)
        {
            _collega = collega;
            SonoIo = sonoIo;
        }

        public string Nome => _collega.Nome;

        public string Distanza => _collega.IsLocalizzato ? _collega.Distanza + "Km" : "Distanza non disponibile";

        public bool PosizioneAggiornata => _collega.UltimoAggiornamento.AddHours(oreFuori) > DateTime.Now;

        public bool IsLocalizzato => _collega.IsLocalizzato;

        public bool IsReperibile => _collega.IsReperibile;

        public bool SonoIo { get; }

        public string NumeroTelefono => _collega.NumeroTelefono;

        /// <summary>
        /// General date/time format followed by the relative age from CalcolaDifferenzaOre.
        /// </summary>
        public string DataStringa => _collega.IsLocalizzato ? $"{_collega.UltimoAggiornamento:G} {CalcolaDifferenzaOre()}" : "Mai localizzato";

        public TipoPermessoOperatore? PermessoAttuale => _collega.PermessoAttuale;

        /// <summary>
        /// Builds the relative age from the days, hours and minutes of the elapsed time, skipping
        /// zero parts: 1 day, 2 hours and 0 minutes gives "(1 giorni 2 ore fa)", and under one
        /// minute gives "(adesso)".
        /// </summary>
        private string CalcolaDifferenzaOre()
        {
            string stringa = "(";
            TimeSpan diff = DateTime.Now - _collega.UltimoAggiornamento;
            int giorni = diff.Days;
            int ore = diff.Hours;
            int minuti = diff.Minutes;
            if (giorni>0)
            {
                stringa += giorni + " giorni ";
            }
            if (ore > 0)
            {
                stringa += ore + " ore ";
            }
            if (minuti> 0)
            {
                stringa += minuti + " minuti ";
            }

            if (stringa == "(")
            {
                return stringa + "adesso)";
            }
            return stringa + "fa)";
        }

        public Guid GetIdOperatore() => _collega.IdOperatore;
    }
}
