/*
 * Company branding strings: login footer, company name, icon and logo, set one by one or all
 * together through the four-argument constructor.
 */
namespace ModelProject
{
    public class DatiAzienda
    {
        public string FooterLogin { get; set; }
        public string NomeAzienda { get; set; }
        public string IconaAzienda { get; set; }
        public string LogoAzienda { get; set; }

        public DatiAzienda()
        {
        }

        public DatiAzienda(string footerLogin, string nomeAzienda, string iconaAzienda, string logoAzienda)
        {
            FooterLogin = footerLogin;
            NomeAzienda = nomeAzienda;
            IconaAzienda = iconaAzienda;
            LogoAzienda = logoAzienda;
        }
    }
}
