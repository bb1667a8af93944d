using System;
using System.Collections.Generic;
using System.Windows.Input;
using CyroLio;
using CyroLio.ViewModelsBase.Centrali.Expand;
using GalaSoft.MvvmLight.Command;
using GarveLor.Localization;
using GarveLor.Pages.Centrali.Centrale;
using GarveLor.Pages.Clienti;
using GarveLor.Pages.Impostazioni;
using GarveLor.Pages.Interventi;
using GarveLor.Pages.Permessi;
using GarveLor.Pages.Veicoli;
using Xamarin.Forms;

namespace GarveLor.ViewModels
{
    /// <summary>
    /// The iOS "Altro" tab: the menu entries that have no tab of their own, with the same rights
    /// as the Android menu, each pushed on the tab's navigation.
    /// </summary>
    public class IOSMenuAltroViewModel
    {
        /// <summary>
        /// The page whose Navigation receives every pushed page.
        /// </summary>
        private readonly Page _page;

        /// <summary>
        /// Entries are added in display order. The rights are read once here, so the list changes
        /// only with a new instance.
        /// </summary>
        public IOSMenuAltroViewModel(Page page)
        {
            _page = page;
            Expands = new List<ExpandViewModel>();
            // Users who are not operators get only Impostazioni and Logout.
            if (CostantiApp.Utente.IsOperatore)
            {
                if (CostantiApp.Utente.PuoVisualizzareInfoInterventi)
                    Aggiungi(TextResources.MainTabs_InterventiVicini, "menu_interventi", ViewInterventiVicini);
                if (CostantiApp.Utente.PuoVisualizzareInfoClienti)
                    Aggiungi(TextResources.MainTabs_Clienti, "menu_clienti", ViewClienti);
                // Colleghi and Permessi need only the operator role; the other operator entries
                // also need their own right.
                Aggiungi(TextResources.ButInfo_Colleghi, "menu_colleghi", ViewColleghi);
                Aggiungi(TextResources.ButInfo_Permessi, "menu_permessi", ViewPermessi);
                if (CostantiApp.Utente.GestioneVeicoliAbilitata)
                    Aggiungi(TextResources.MainTabs_Veicoli, "menu_veicoli", ViewVeicoli);
            }
            // Impostazioni and Logout always close the list, for every user.
            Aggiungi(TextResources.MainTabs_Impostazioni, "menu_impostazioni", ViewImpostazioni);
            Aggiungi(TextResources.MainTabs_Logout, "menu_logout", ViewLogout);
            Tap = new RelayCommand<ExpandViewModel>(ExeTap);
        }

        public List<ExpandViewModel> Expands { get; }

        public ICommand Tap { get; }

        /// <summary>
        /// A null parameter throws; the entry must come from Expands, whose actions are always set.
        /// </summary>
        private void ExeTap(ExpandViewModel e)
        {
            e.ClickAction.Invoke();
        }

        /// <summary>
        /// Builds one entry; the image name is resolved by App.ConvertImage under "Menu".
        /// </summary>
        private void Aggiungi(string nome, string immagine, Action azione)
        {
            Expands.Add(new ExpandViewModel
            {
                Nome = nome,
                Immagine = App.ConvertImage("Menu", immagine),
                ClickAction = azione
            });
        }

        private void ViewInterventiVicini()
        {
            var page = new ListInterventiViciniPage() { Title = TextResources.MainTabs_InterventiVicini };
            page.BindingContext = new Intereventi.ListInterventiViciniViewModel(page);
            // The push is not awaited, as ClickAction is a plain Action, so the tap returns at
            // once.
            _page.Navigation.PushAsync(page);
        }

        private void ViewClienti()
        {
            var page = new ListClientiPage() { Title = TextResources.MainTabs_Clienti };
            page.BindingContext = new Clienti.ListClientiViewModel(page);
            _page.Navigation.PushAsync(page);
        }

        private void ViewColleghi()
        {
            var page = new ListColleghiView() { Title = TextResources.ButInfo_Colleghi };
            page.BindingContext = new ListColleghiViewModel(page);
            _page.Navigation.PushAsync(page);
        }

        private void ViewPermessi()
        {
            // The page title is MainTabs_PermessiOperatore, not the menu's ButInfo_Permessi label.
            var page = new ListPermessiOperatorePage() { Title = TextResources.MainTabs_PermessiOperatore };
            page.BindingContext = new Permessi.ListPermessiOperatoreViewModel(page);
            _page.Navigation.PushAsync(page);
        }

        private void ViewVeicoli()
        {
            var page = new VeicoloOperatorePage();
            page.BindingContext = new Veicoli.VeicoloOperatoreViewModel(page);
            _page.Navigation.PushAsync(page);
        }

        private void ViewImpostazioni()
        {
            var page = new ImpostazioniPage() { Title = TextResources.MainTabs_Impostazioni };
            page.BindingContext = new Impostazioni.ImpostazioniUtenteViewModel(page);
            _page.Navigation.PushAsync(page);
        }

        /// <summary>
        /// async void because ClickAction is an Action; an exception from Logout does not reach
        /// ExeTap.
        /// </summary>
        private async void ViewLogout()
        {
            await App.CurrentApp.Logout();
        }
    }
}
