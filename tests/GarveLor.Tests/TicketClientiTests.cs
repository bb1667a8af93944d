using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Headless;
using GarveLor.Pages.Centrali;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Clienti;
using GarveLor.Pages.Clienti.Cliente;
using GarveLor.Pages.Expand;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Menu;
using GarveLor.Pages.Ticket;
using GarveLor.ViewModels.Centrali;
using GarveLor.ViewModels.Clienti;
using GarveLor.ViewModels.Expand;
using GarveLor.ViewModels.Intereventi;
using GarveLor.ViewModels.Ticket;
using ModelProject;
using Xamarin.Forms;
using Xunit;
using static GarveLor.Tests.ComandiTests;
using static GarveLor.Tests.InterventiTests;

namespace GarveLor.Tests
{
    /// <summary>J35–J38: ticket lists, a ticket's chat, clients and a client's page.</summary>
    public class TicketClientiTests
    {
        private static async Task<ListTicketViewModel> ListaTicket(Page pagina)
        {
            // Waits until the page's view model is a ticket list and its tickets are loaded.
            await AppInProva.Attendi(() => pagina.BindingContext is ListTicketViewModel vm && vm.Ticket != null);
            return await Ui.RunAsync(() => (ListTicketViewModel)pagina.BindingContext);
        }

        private static Task<string[]> Codici(ListTicketViewModel vm) => Ui.RunAsync(() => vm.Ticket.Select(t => t.CodiceTicket).ToArray());

        /// <summary>The customer's own tickets from the menu.</summary>
        private static async Task<ListTicketPage> MieiTicket()
        {
            // Sets the shared Prova so later state checks read this run's server.
            Prova = await AppInProva.AvviaAsync(AppInProva.Cliente, AppInProva.PasswordCliente);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Ticket);
            return await AppInProva.AttendiPagina<ListTicketPage>();
        }

        [Fact]
        public async Task J35_TicketDelClienteEDellaCentrale()
        {
            // Giulia Verdi's: both her panels', newest first, and no new-ticket button without a panel.
            var pagina = await MieiTicket();
            // Kept in the view model's order, newest first, without sorting here.
            Assert.Equal(new[] { "TK-0003", "TK-0001" }, await Codici(await ListaTicket(pagina)));
            // Without a selected panel, the customer's list has no toolbar items at all.
            Assert.Empty(await Ui.RunAsync(() => pagina.ToolbarItems.ToList()));

            // The shop panel's, from its Altro tab: only its own, and the button to open one.
            var (_, centrale) = await ApriCentrale(Negozio);
            await ApriAltro(centrale, "Ticket");
            var delNegozio = await AppInProva.AttendiPagina<ListTicketPage>();
            Assert.Equal(new[] { "TK-0001" }, await Codici(await ListaTicket(delNegozio)));
            // The action is found by its icon name.
            await AppInProva.Esegui(await Pulsante(delNegozio, "action_assistenza"));
            await AppInProva.AttendiPagina<AssistenzaCentralePage>();
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J36_ChatDelTicketLettaERisposta()
        {
            var lista = await MieiTicket();
            await ListaTicket(lista);
            await Tocca<TicketEsportato>(lista, t => t.CodiceTicket == "TK-0003");
            var pagina = await AppInProva.AttendiPagina<TicketPage>();
            var vm = await Ui.RunAsync(() => (TicketViewModel)pagina.BindingContext);
            // Chat is possible only once the open ticket has loaded.
            await AppInProva.Attendi(() => vm.CanChat);
            Assert.Equal("Presa in carico: può provare a togliere e rimettere l'alimentazione della tastiera?",
                await Ui.RunAsync(() => vm.Aggiornamenti.Last().Messaggio));

            // Nothing written: the button is off.
            var invia = await Ui.RunAsync(() => Elementi<Button>(pagina).Single());
            // The send button stays off while the entry is empty.
            Assert.False(await Ui.RunAsync(() => invia.IsEnabled));
            await Ui.RunAsync(() => Elementi<Entry>(pagina).Single().Text = "Fatto, ora si illumina. Grazie!");
            Assert.True(await Ui.RunAsync(() => invia.IsEnabled));
            await Ui.RunAsync(() => ((IButtonController)invia).SendClicked());

            // The reply makes three updates and clears the entry. Waiting for both avoids reading
            // between them.
            await AppInProva.Attendi(() => vm.Aggiornamenti.Count == 3 && string.IsNullOrEmpty(vm.NuovoMessaggio));
            Assert.Equal("Fatto, ora si illumina. Grazie!", await Ui.RunAsync(() => vm.Aggiornamenti.Last().Messaggio));
            // Off again because the entry was cleared.
            Assert.False(await Ui.RunAsync(() => invia.IsEnabled));
            lock (Prova.Stato.Blocco)
            {
                var ultimo = Prova.Stato.Ticket.Single(t => t.CodiceTicket == "TK-0003").Aggiornamenti.Last();
                Assert.Equal("Fatto, ora si illumina. Grazie!", ultimo.Messaggio);
                Assert.Equal("Giulia Verdi", ultimo.Nome);
                // A reply from the customer is not marked as from the company.
                Assert.False(ultimo.FromAzienda);
            }
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task TicketChiusoSenzaChat()
        {
            // The notification payload opens a closed ticket straight away.
            await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore, "TIC:7c000000-0000-4000-8000-000000000002");
            var pagina = await AppInProva.AttendiPagina<TicketPage>();
            var vm = await Ui.RunAsync(() => (TicketViewModel)pagina.BindingContext);
            await AppInProva.Attendi(() => vm.Aggiornamenti != null);
            var campo = await Ui.RunAsync(() => Elementi<Entry>(pagina).Single());
            // Text can still be set from code, but the field and the button stay disabled.
            await Ui.RunAsync(() => campo.Text = "Serve altro?");
            Assert.False(await Ui.RunAsync(() => campo.IsEnabled));
            Assert.False(await Ui.RunAsync(() => Elementi<Button>(pagina).Single().IsEnabled));
        }

        /// <summary>The operator's client list from the menu.</summary>
        private static async Task<(ListClientiPage, ListClientiViewModel)> Clienti()
        {
            Prova = await AppInProva.AvviaAsync(AppInProva.Operatore, AppInProva.PasswordOperatore);
            await AppInProva.AttendiPagina<ListCentralePage>();
            await AppInProva.ApriMenu(MenuType.Clienti);
            var pagina = await AppInProva.AttendiPagina<ListClientiPage>();
            var vm = await Ui.RunAsync(() => (ListClientiViewModel)pagina.BindingContext);
            // The list loads after the page appears; it is ready once it has at least one client.
            await AppInProva.Attendi(() => vm.Clienti?.Count > 0);
            return (pagina, vm);
        }

        private static Task<string[]> Nomi(ListClientiViewModel vm) => Ui.RunAsync(() => vm.Clienti.Select(c => c.Nome).ToArray());

        [Fact]
        public async Task J37_ClientiECercaPerParoleDiNomeONumero()
        {
            var (pagina, vm) = await Clienti();
            // Clients come in alphabetical order.
            Assert.Equal(new[] { "Condominio Le Querce", "Panificio Verdi", "Studio Dentistico Ferri" }, await Nomi(vm));
            // Each word must match the same client's name or number, ignoring case. Here "102"
            // goes with "Studio".
            await Ui.RunAsync(() => Elementi<SearchBar>(pagina).Single().Text = "STUDIO 102");
            Assert.Equal(new[] { "Studio Dentistico Ferri" }, await Nomi(vm));
            // Setting the filter on the view model has the same effect as the search bar.
            await Ui.RunAsync(() => vm.FiltroRicerca = "studio 103");
            Assert.Empty(await Nomi(vm));
            await Ui.RunAsync(() => vm.FiltroRicerca = "");
            // An empty filter brings back all three clients.
            Assert.Equal(3, (await Nomi(vm)).Length);
            Assert.Empty(Ui.Errors);
        }

        [Fact]
        public async Task J38_PaginaDelClienteConLeSueSchede()
        {
            var (pagina, _) = await Clienti();
            await Tocca<ClienteEsportato>(pagina, c => c.Nome == "Panificio Verdi");
            var info = await AppInProva.AttendiPagina<InfoClientePage>();
            // The info page is a tab of the client's page, which holds the title and the other
            // tabs.
            var cliente = await Ui.RunAsync(() => (ClientePage)info.Parent);
            // The title is the client's number, a bullet, then the name.
            Assert.Equal("101 • Panificio Verdi", await Ui.RunAsync(() => cliente.Title));
            var testi = await Testi(info);
            Assert.Contains("Via Emilia 120, 40026, Imola (BO), Italia", testi);
            Assert.Contains("02345670372", testi);
            Assert.Contains("Regolare", testi);
            Assert.Contains("info@panificioverdi.test", testi);

            // A tap on the phone, confirmed, calls it.
            int chiamate = DeviceState.ActivitiesStarted.Count;
            // "y" confirms the call prompt.
            Ui.QueueAnswers("y");
            await Ui.RunAsync(() =>
            {
                // The phone is the second tappable view on the page; adding one before it would
                // shift the index.
                var telefono = Elementi<View>(info).Where(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).ElementAt(1);
                telefono.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(telefono);
            });
            await AppInProva.Attendi(() => DeviceState.ActivitiesStarted.Count > chiamate);
            // The dial URI keeps the number exactly as shown, spaces included.
            Assert.Equal("tel:+39 0542 123456", DeviceState.ActivitiesStarted.Last().Data.ToString());

            await Tocca(info, "Visualizza contatti");
            var contatti = await AppInProva.AttendiPagina<ContattiPage>();
            await AppInProva.Attendi(() => contatti.BindingContext is ListContattiViewModel c && c.Contatti?.Count > 0);
            // Contacts with the same name are all listed, not merged.
            Assert.Equal(new[] { "Giulia Verdi", "Giulia Verdi", "Marco Verdi" },
                await Ui.RunAsync(() => ((ListContattiViewModel)contatti.BindingContext).Contatti.Select(c => c.Nome).ToArray()));
            await Ui.RunAsync(() => contatti.Navigation.PopAsync());
            await AppInProva.AttendiPagina<InfoClientePage>();

            // Switches the tab, then waits until it is visible and bound to a view model of type
            // T.
            async Task<T> Scheda<T>(int indice) where T : class
            {
                await Ui.RunAsync(() => cliente.CurrentPage = cliente.Children[indice]);
                await AppInProva.Attendi(() => Ui.VisiblePage == cliente.Children[indice] && cliente.Children[indice].BindingContext is T);
                return await Ui.RunAsync(() => (T)cliente.Children[indice].BindingContext);
            }
            var centrali = await Scheda<ListCentraliViewModel>(1);
            await AppInProva.Attendi(() => centrali.Centrali?.Count > 0);
            // Sorted here, because the tab's order is not part of the rule.
            Assert.Equal(new[] { "1001", "1002" }, await Ui.RunAsync(() => centrali.Centrali.Select(c => c.IdNumerico).OrderBy(n => n).ToArray()));
            var interventi = await Scheda<ListInterventoViewModel>(2);
            await AppInProva.Attendi(() => interventi.Interventi != null);
            Assert.Equal(new[] { "INT-0001", "INT-0002", "INT-0004" }, await Ui.RunAsync(() => interventi.Interventi.Select(i => i.CodiceIntervento).OrderBy(c => c).ToArray()));
            var ticket = await Scheda<ListTicketViewModel>(3);
            await AppInProva.Attendi(() => ticket.Ticket != null);
            // The same newest-first order as the customer's own list.
            Assert.Equal(new[] { "TK-0003", "TK-0001" }, await Codici(ticket));
            Assert.Empty(Ui.Errors);
        }
    }
}
