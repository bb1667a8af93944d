/*
 * User app switches: four Filtrati flags for event kinds plus BloccoGps and BloccoNotifiche, all
 * false until set.
 */
namespace ModelProject
{
    /// <summary>
    /// App settings
    /// </summary>
    public class ImpostazioniUtente
    {
        public bool AllarmiFiltrati { get; set; }
        public bool RipristiniFiltrati { get; set; }
        public bool InserimentiFiltrati { get; set; }
        public bool TestPeriodiciFiltrati { get; set; }
        public bool BloccoGps { get; set; }
        public bool BloccoNotifiche { get; set; }
    }
}
