namespace GarveLor.Pages.Menu
{
    /// <summary>
    /// One entry of the side menu: its text, the page it opens and its icon path (from
    /// App.ConvertImage).
    /// </summary>
    public class HomeMenuItem
    {
        public MenuType MenuType { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
