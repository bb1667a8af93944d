using Xamarin.Forms;

namespace GarveLor.Helpers
{
    /// <summary>
    /// Picker whose ItemsSource and SelectedItem are bound; Xamarin.Forms' Picker already has both
    /// bindable properties.
    /// </summary>
    public class BindablePicker : Picker
    {
    }
}
