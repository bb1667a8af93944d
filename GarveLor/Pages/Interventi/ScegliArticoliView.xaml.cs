/*
 * Sets up a page whose toolbar gets an optional add button and an always-present confirm button,
 * each bound by property path to a command on the page's binding context.
 */
using System;
using CyroLio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Interventi
{
    public partial class ScegliArticoliView : ContentPage
    {
        public ScegliArticoliView()
        {
            // Runs before the toolbar code, so the items added below come after any items the XAML
            // declares.
            InitializeComponent();
            #region Toolbar
            // The add button exists only when the current user's flag allows it.
            if (CostantiApp.Utente.PuoCreareArticoloCustom)
            {
                ToolbarItem ToolAggiungi = new ToolbarItem()
                {
                    IconImageSource = App.ConvertImage("Action", "action_aggiungi")
                };
                ToolAggiungi.SetBinding(MenuItem.CommandProperty, "AggiungiArticoloCustom");
                ToolbarItems.Add(ToolAggiungi);
            }

            ToolbarItem ToolConferma = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_login")
            };
            ToolConferma.SetBinding(MenuItem.CommandProperty, "MaterialiScelti");
            this.ToolbarItems.Add(ToolConferma);            
            #endregion
        }
    }
}
