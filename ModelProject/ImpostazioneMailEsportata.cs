/*
 * Mail profile settings: server, username and password, SSL flag, sender address, priority, the
 * subject, body and signature templates, and EmailDestinSegnal.
 */
namespace ModelProject
{
    public class ImpostazioneMailEsportata
    {
        public int ID { get; set; }
        public string NomeProfilo { get; set; }
        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool SSL { get; set; }
        public string Email { get; set; }
        public int Priorita { get; set; }
        public string TemplateOggetto { get; set; }
        public string TemplateCorpo { get; set; }
        public string TemplateFirma { get; set; }
        public string EmailDestinSegnal { get; set; }
    }
}
