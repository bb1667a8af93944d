/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
namespace GarveLor.Pages.Expand
{
  using Xamarin.Forms;
  using Xamarin.Forms.Xaml;

  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class InfoTestPortPage : global::Xamarin.Forms.ContentPage
  {

    public InfoTestPortPage ()
    {
      // Creates the XAML-declared controls; named elements are null until this runs.
      this.InitializeComponent ();
    }
  }
}
