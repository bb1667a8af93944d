using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GarveLor.Converters;

namespace GarveLor.Pages.Interventi
{
    /// <summary>
    /// Classe per visualizzare la pagina per l'aggiunta delle causali ad un intervento legato ad una mobile option
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScegliCausaliInterventoView : ContentPage
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <remarks>
        /// Inizializza le componenti grafiche e aggiunge la componenete grafica per salvare le causali
        /// </remarks>
        public ScegliCausaliInterventoView()
        {
            // InitializeComponent runs first so the XAML list and bindings exist before the save
            // button is added.
            InitializeComponent();
            ToolbarItem SalvaCausali;
            SalvaCausali = new ToolbarItem { IconImageSource = App.ConvertImage("Action", "action_login") };
            // The toolbar item has no BindingContext of its own, so this path resolves against the
            // page's BindingContext; CausaliScelte must be an ICommand there or the button does
            // nothing.
            SalvaCausali.SetBinding(ToolbarItem.CommandProperty, "CausaliScelte");
            ToolbarItems.Add(SalvaCausali);
        }
    }
}
