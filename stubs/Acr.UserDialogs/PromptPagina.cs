// Part of the stand-ins for Acr.UserDialogs, Plugin.Media and ZXing.Net.Mobile.Forms (each
// project compiles this file): their dialogs become Xamarin.Forms' own DisplayPromptAsync on the
// page the user sees, so the platform answers them like any other dialog.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace StandIn
{
    internal static class PromptPagina
    {
        /// <summary>
        /// The page on screen: the top of the modal stack, else the main page, then down through
        /// flyout detail, navigation top and selected tab.
        /// </summary>
        public static Page Visibile()
        {
            var pagina = Application.Current.MainPage;
            var modali = pagina.Navigation.ModalStack;
            if (modali.Count > 0)
            {
                pagina = modali.Last();
            }
            while (true)
            {
                if (pagina is FlyoutPage flyout)
                {
                    pagina = flyout.Detail;
                }
                else if (pagina is NavigationPage navigazione)
                {
                    pagina = navigazione.CurrentPage;
                }
                else if (pagina is TabbedPage schede)
                {
                    pagina = schede.CurrentPage;
                }
                else
                {
                    return pagina;
                }
            }
        }

        /// <summary>Null when the user cancels.</summary>
        public static Task<string> Chiedi(string titolo, string messaggio, string ok, string annulla, string placeholder, Keyboard tastiera, string valoreIniziale = "")
        {
            return Visibile().DisplayPromptAsync(titolo, messaggio, ok ?? "OK", annulla ?? "Annulla", placeholder, -1, tastiera, valoreIniziale);
        }
    }
}
