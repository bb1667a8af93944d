/*
 * Holds two message strings and a FirmeRelazioneInterventoObbligatorie flag, with no behaviour.
 */
namespace ModelProject
{
    public class ParametriApp
    {
        public string MessaggioAperturaTicket { get; set; }
        public string MessaggioAccessoOperatore { get; set; }
        public bool FirmeRelazioneInterventoObbligatorie { get; set; }
    }
}
