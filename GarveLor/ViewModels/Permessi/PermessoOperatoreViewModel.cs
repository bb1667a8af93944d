using CyroLio.ViewModelsBase.Permessi;
using ModelProject;
using Xamarin.Forms;

namespace GarveLor.ViewModels.Permessi
{
    /// <summary>
    /// Wraps one exported operator permit for display; the permit goes to the base.
    /// </summary>
    public class PermessoOperatoreViewModel : PermessoOperatoreViewModelBase
    {
        private readonly Page _page;

        public PermessoOperatoreViewModel(Page page, PermessoOperatoreEsportato permesso) : base(permesso)
        {
            _page = page;
        }
    }
}
