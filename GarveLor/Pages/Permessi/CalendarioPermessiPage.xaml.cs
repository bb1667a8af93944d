/*
 * Calendar page code-behind that adds a settings menu to the scheduler day view and keeps a header
 * label showing the month span of the visible days. Whenever the view's Days property changes, the
 * label is recomputed from the first and last day. The toolbar menu can jump to today or to a
 * picked date, change how many days are shown, or toggle work-hours-only display. Tapping an
 * appointment finds its view-model entry by Id and opens a detail page for it.
 */
using Acr.UserDialogs;
using DevExpress.XamarinForms.Scheduler;
using GarveLor.Localization;
using GarveLor.Pages.Expand;
using GarveLor.ViewModels.Permessi;
using CyroLio;
using CyroLio.ViewModelsBase.Scheduler;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Permessi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarioPermessiPage : ContentPage
    {
        /// <summary>
        /// costruttore
        /// </summary>
        public CalendarioPermessiPage()
        {
            this.InitializeComponent();

            //Inizializza il bottone della barra
            var moreButton = new ToolbarItem()
            {
                IconImageSource = App.ConvertImage("Action", "action_toolbarmore")
            };
            moreButton.Clicked += MoreToolbarItem_Clicked;
            ToolbarItems.Add(moreButton);

            //Gestione cambiamento intervallo
            dayView.PropertyChanged += DayView_PropertyChanged;
        }

        private void DayView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Days affect the label; every other property change is ignored.
            if (e.PropertyName == "Days")
            {
                RicalcolaIntervalloMostrato();
            }
        }

        private void RicalcolaIntervalloMostrato()
        {
            try
            {
                var days = dayView.Days;
                // On an empty Days list both ends become the default DateTime, so a label is still
                // produced instead of an exception.
                var primaData = days.FirstOrDefault();
                var ultimaData = days.LastOrDefault();
                var primaDataTesto = primaData.ToString("MMMM yy");
                var ultimaDataTesto = ultimaData.ToString("MMMM yy");
                // The formatted strings are compared rather than the dates. A span inside one
                // month shows a single month-year label. A span crossing a month boundary shows
                // both labels joined by a dash.
                if (primaDataTesto == ultimaDataTesto)
                {
                    IntervalloVisualizzato.Text = primaDataTesto;
                }
                else
                {
                    IntervalloVisualizzato.Text = primaDataTesto + " - " + ultimaDataTesto;
                }
            }
            catch (Exception)
            {
            }
        }

        private async void MoreToolbarItem_Clicked(object sender, EventArgs e)
        {
            try
            {
                //Dizionario delle possibili scelte
                var settings = new Dictionary<string, int>()
                {
                    {CostantiApp.ResourceManager.GetString("Scheduler_VaiAOggi"), 0},
                    {CostantiApp.ResourceManager.GetString("Scheduler_VaiAData"), 1},
                    {CostantiApp.ResourceManager.GetString("Scheduler_GiorniVisualizzati"), 10},
                    {CostantiApp.ResourceManager.GetString(!dayView.ShowWorkTimeOnly ? "Scheduler_SoloOreLavorative" : "Scheduler_NonSoloOreLavorative"), 20},
                };

                var scelta = await DisplayActionSheet(CostantiApp.ResourceManager.GetString("Scheduler_Impostazioni"), TextResources.Annulla, null, settings.Select(k => k.Key).ToArray());
                // Cancel returns the cancel text, which is not a key, so nothing happens.
                if (settings.ContainsKey(scelta))
                {
                    switch (settings[scelta])
                    {
                        case 0: //Vai ad oggi
                            VaiAData(DateTime.Today);
                            break;
                        case 1: //Vai A
                            var data = await UserDialogs.Instance.DatePromptAsync(CostantiApp.ResourceManager.GetString("Scheduler_VaiAData"));
                            if (data.Ok)
                            {
                                // A default date is treated as no selection.
                                if (data.SelectedDate != default(DateTime))
                                {
                                    VaiAData(data.SelectedDate);
                                }
                            }
                            break;
                        case 10: //Cambia numero giorni visualizzati
                            var giorni = await UserDialogs.Instance.PromptAsync(CostantiApp.ResourceManager.GetString("Scheduler_MessaggioSceltaDayCount"), CostantiApp.ResourceManager.GetString("Scheduler_TitoloMessaggioSceltaDayCount"), CostantiApp.ResourceManager.GetString("Applica"), CostantiApp.ResourceManager.GetString("Annulla"), "", InputType.Number);
                            if (giorni.Ok)
                            {
                                var numeroGiorni = 0;
                                // If parsing fails, numeroGiorni stays 0, so empty, non-numeric or
                                // non-positive input leaves DayCount unchanged. Input "20" is
                                // clamped to 14, while "5" is applied as is.
                                Int32.TryParse(giorni.Text, out numeroGiorni);
                                if (numeroGiorni > 0)
                                {
                                    dayView.DayCount = numeroGiorni > 14 ? 14 : numeroGiorni;
                                }
                            }
                            break;
                        case 20: //Toggle visualizzazione solo ore lavorative
                            dayView.ShowWorkTimeOnly = !dayView.ShowWorkTimeOnly;
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        private void VaiAData(DateTime data)
        {
            var giorni = new List<DateTime>() { data };
            // Builds DayCount consecutive days starting at data. With DayCount 3 this gives data,
            // data+1 and data+2. A DayCount of 1 or less yields only data.
            for (int i = 1; i <= dayView.DayCount - 1; i++)
            {
                giorni.Add(data.AddDays(i));
            }
            dayView.Days = giorni;
        }

        private async void DayView_Tap(object sender, SchedulerGestureEventArgs e)
        {
            if (e.AppointmentInfo?.Appointment != null)
            {
                // The tapped appointment's Id must be a Guid and must match an entry in the view
                // model's Appointments. Otherwise the cast or First throws.
                var appuntamento = ((CalendarioPermessiViewModel)BindingContext).Appointments.First(a => a.Id == (Guid)e.AppointmentInfo.Appointment.Id);
                await Navigation.PushAsync(new AppointmentDetailPage() { Title = CostantiApp.ResourceManager.GetString("Dettagli"), BindingContext = appuntamento });
            }
        }
    }
}
