/*
 * Declares a view callback that shows a dialog with text and a title; scelta defaults to false.
 */
namespace Interfacce
{
    public interface IViewDialog
    {
        void ShowDialog(string testo, string titolo, bool scelta = false);
    }
}
