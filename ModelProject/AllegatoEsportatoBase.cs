/*
 * Exported attachment fields, with the file content held as a Base64 string; the two subclasses
 * add no members of their own.
 */
namespace ModelProject
{
    public abstract class AllegatoEsportatoBase
    {
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public string FileNameOriginale { get; set; }
        public string Estensione { get; set; }
        public string Base64 { get; set; }
    }

    public class AllegatoTicketEsportato : AllegatoEsportatoBase
    {
    }

    public class AllegatoRelazioneInterventoEsportato : AllegatoEsportatoBase
    {
    }
}
