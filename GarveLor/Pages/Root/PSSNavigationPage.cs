/*
 * Navigation page that keeps the page it was built around and, in either constructor, paints its
 * bar red with white text.
 */
using GarveLor.Statics;
using Xamarin.Forms;

namespace GarveLor.Pages.Root {
	public class PSSNavigationPage : NavigationPage {
		private Page _root;
		public Page Root 
		{
			get { return _root; }
		}

		public PSSNavigationPage(Page root) : base(root)
		{
			_root = root;
			this.Init ();
		}

		public PSSNavigationPage()
		{
			this.Init ();
		}

		private void Init()
		{
            BarBackgroundColor = Statics.ColorExtension.ToColor(ColorConverters.MaterialColors.Red);
			BarTextColor = Color.White;
		}
	}
}
