using System.Threading.Tasks;
using System.Windows.Input;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Permessi;
using GarveLor.Localization;
using GarveLor.Pages.Permessi;
using ModelProject;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Permessi
{
    public class ListPermessiOperatoreViewModel : ListPermessiOperatoreViewModelBase
    {
        private readonly Page _page;

        /// <summary>
        /// Only the page is kept, for navigation and alerts; the list and commands come from the
        /// base.
        /// </summary>
        public ListPermessiOperatoreViewModel(Page page)
        {
            _page = page;
        }

        /// <summary>
        /// Icon names are resolved by App.ConvertImage under "Action".
        /// </summary>
        public string IconCalendar => App.ConvertImage("Action", "action_calendar");

        public string IconAdd => App.ConvertImage("Action", "action_aggiungi");

        /// <summary>
        /// The rows' tap gesture binds this name; it is the base's Tap.
        /// </summary>
        public ICommand ItemTapped => Tap;

        protected override async Task ShowInternetAssente()
        {
            await App.ShowInternetAssente(_page);
        }

        /// <summary>
        /// Each navigation pushes on this page's own stack and is awaited, so the base's caller
        /// resumes only after the push.
        /// </summary>
        protected override async Task NavigaRichiediPermesso()
        {
            var pagina = new RichiediPermessoPage() { Title = TextResources.Titolo_AggiungiPermesso };
            // PermessiOperatore, from the base, is passed to the request page.
            pagina.BindingContext = new RichiediPermessoViewModel(pagina, PermessiOperatore);
            await _page.Navigation.PushAsync(pagina);
        }

        protected override async Task NavigaAPermessoOperatore(PermessoOperatoreEsportato permesso)
        {
            // The title is the text of the leave's type, so each page is named by its kind of
            // leave.
            var pagina = new PermessoOperatorePage() { Title = StringGetter.GetString(permesso.EnumTipoPermesso) };
            pagina.BindingContext = new PermessoOperatoreViewModel(pagina, permesso);
            await _page.Navigation.PushAsync(pagina);
        }

        protected override async Task NavigaACalendarioPermessi()
        {
            var pagina = new CalendarioPermessiPage() { Title = TextResources.Titolo_CalendarioPermessi };
            pagina.BindingContext = new CalendarioPermessiViewModel(pagina);
            await _page.Navigation.PushAsync(pagina);
        }
    }
}
