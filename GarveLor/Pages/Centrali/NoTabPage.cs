/*
 * Wraps a tabbed page in a red navigation bar: on first appearance the tabbed page is pushed over
 * an empty root, and popping to root pushes it again.
 */
using GarveLor.Statics;
using Xamarin.Forms;

namespace GarveLor.Pages.Centrali
{
    public class NoTabPage : NavigationPage
    {
        private TabbedPage _myPage;
        /// <summary>
        /// Set after the first OnAppearing so the push and the event subscriptions run only once.
        /// </summary>
        private bool _alreadyAppeared;
        
        public NoTabPage(TabbedPage page):base(new ContentPage())
        {
            _myPage = page;
            _alreadyAppeared = false;
            BarBackgroundColor = ColorConverters.MaterialColors.Red.ToColor();
            BarTextColor = Color.White;
        }

        protected override void OnAppearing()
        {
            if (!_alreadyAppeared)
            {
                Navigation.PushAsync(_myPage);
                Popped += Nav_Popped;
                PoppedToRoot += Nav_PoppedToRoot;
            }
            _alreadyAppeared = true;
        }

        private void Nav_PoppedToRoot(object sender, NavigationEventArgs e)
        {
            Navigation.PushAsync(_myPage);
        }

        private void Nav_Popped(object sender, NavigationEventArgs e)
        {
            // Popping a CentralePage or a ClientePage also pops the top modal page, without
            // animation.
            if (e.Page is CentralePage)
            {
                Navigation.PopModalAsync(false);
            }
            if(e.Page is Clienti.ClientePage)
            {
                Navigation.PopModalAsync(false);
            }

        }
    }
}
