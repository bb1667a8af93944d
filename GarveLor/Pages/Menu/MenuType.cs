/*
 * Menu entries are numbered implicitly from Centrale as 0 to Veicoli as 13, so reordering them
 * changes their values.
 */
namespace GarveLor.Pages.Menu
{
    public enum MenuType
    {
        Centrale,
        Buffer,
        Assistenze,
        Ticket,
        Tecnico,
        Qr,
        Impostazioni,
        Logout,
        Colleghi,
        Loghi,
        Clienti,
        InterventiVicini,
        PermessiOperatore,
        Veicoli
    }
}
