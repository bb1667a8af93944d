using Android.Views;

namespace GarveLor.Droid
{
    /// <summary>
    /// The activity's window decor view, set by MainActivity, through which the status bar is
    /// shown or hidden.
    /// </summary>
    public static class StatusBarHelper
    {
        public static View DecorView { get; set; }
    }
}
