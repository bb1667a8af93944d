/*
 * Wraps an exported user record and that user's app settings, exposing identity and permission
 * flags as read-only properties that read straight from the wrapped record on each access, so
 * nothing is cached here. The one writable member, the operator's vehicle id, writes back into the
 * same record, and the settings object is only handed back by GetImpostazioni.
 */
using ModelProject;
using System;

namespace CyroLio.ViewModelsBase.Utente
{
    /// <summary>
    /// Proxy di accesso alle impostazioni application dell'utente
    /// </summary>
    public class UtenteViewModel
    {
        #region Fields

        /// <summary>
        /// Source of every property in this class; set once in the constructor.
        /// </summary>
        private readonly UtenteEsportato _utente;
        /// <summary>
        /// Held only so GetImpostazioni can return it; no property reads it.
        /// </summary>
        private readonly ImpostazioniUtente _impostazioni;

        #endregion

        #region Costruttore

        public UtenteViewModel(UtenteEsportato utente, ImpostazioniUtente impostazioni)
        {
            _utente = utente;
            _impostazioni = impostazioni;
        }

        #endregion

        public Guid? IdCliente => _utente.IdCliente;

        public Guid? IdOperatore => _utente.IdOperatore;

        public string NomeCognome => _utente.NomeCognome;

        public string Username => _utente.Username;

        public bool IsOperatore => _utente.IsOperatore;

        /// <summary>
        /// A missing availability value counts as available: null gives true, while an explicit
        /// false stays false.
        /// </summary>
        public bool IsReperibile => _utente.IsReperibile ?? true;

        /// <summary>
        /// The setter changes the wrapped record itself, so anything else reading that record sees
        /// the new vehicle id.
        /// </summary>
        public Guid? IdVeicoloOperatore
        {
            get => _utente.IdVeicoloOperatore;
            set => _utente.IdVeicoloOperatore = value;
        }

        #region Impostazioni

        public bool PuoVisualizzareEventi => _utente.PuoVisualizzareEventi;
        
        public bool PuoVisualizzareInfoGruppi => _utente.PuoVisualizzareInfoGruppi;
        
        public bool PuoVisualizzareInfoSensori => _utente.PuoVisualizzareInfoSensori;
        
        public bool PuoCreareTicket => _utente.PuoCreareTicket;
        
        public bool PuoVisualizzareInfoTicket => _utente.PuoVisualizzareInfoTicket;
        
        public bool PuoVisualizzareInfoInterventi => _utente.PuoVisualizzareInfoInterventi;
        
        public bool PuoVisualizzareInfoContatti => _utente.PuoVisualizzareInfoContatti;
        
        public bool PuoVisualizzareInfoSensibili => _utente.PuoVisualizzareInfoSensibili;
        
        /// <summary>
        /// When the record leaves this permission unset, operators get it and other users do not;
        /// an explicit true or false wins over the user type.
        /// </summary>
        public bool PuoVisualizzareInfoClienti => _utente.PuoVisualizzareInfoClienti ?? _utente.IsOperatore;
        
        /// <summary>
        /// Se <see langword="true"/> l'utente può creare la scheda intervento.
        /// </summary>
        public bool PuoCreareInterventoDaRemoto => _utente.PuoCreareInterventoDaRemoto;

        public bool PuoVisualizzarePianificazioneColleghiDaRemoto => _utente.PuoVisualizzarePianificazioneColleghiDaRemoto;

        public bool ComandiAbilitati => _utente.ComandiAbilitati;

        public bool CreazioneCentraliAbilitata => _utente.CreazioneCentraliAbilitata;

        public bool NascondiInfoAggiuntive => _utente.NascondiInfoAggiuntive;
        
        /// <summary>
        /// Se <see langword="true"/> l'utente può visualizzare il resoconto dell'intervento.
        /// </summary>
        public bool PuoVisualizzareRiepilogoIntervento => _utente.PuoVisualizzareRiepilogoIntervento;

        /// <summary>
        /// Se <see langword="true"/> l'utente può creare articoli personalizzati nella scheda intervento.
        /// </summary>
        public bool PuoCreareArticoloCustom => _utente.PuoCreareArticoloCustom;

        public bool NecessariaPresaInCaricoPerVisualizzazioneCentrale => _utente.NecessariaPresaInCaricoPerVisualizzazioneCentrale;

        public bool GestioneVeicoliAbilitata => _utente.GestioneVeicoliAbilitata;

        #endregion

        #region Metodi privati/pubblici

        /// <summary>
        /// Restituisce le impostazioni application specifiche dell'utente.
        /// </summary>
        /// <returns>Impostazioni dell'utente</returns>
        public ImpostazioniUtente GetImpostazioni()
        {
            // Returns the object passed to the constructor as is.
            return _impostazioni;
        }

        #endregion

        public bool HaSedeLocalizzata => _utente.HaSedeLocalizzata;
    }
}
