/*
 * Code-behind for a page that shows a DevExpress scheduler day view bound to a
 * CollegaPageViewModel. Whenever the view's Days change, a label is refreshed with the month or
 * month range on screen. On first appearance, if the view model allows it, a toolbar item opens an
 * action sheet to jump to today, jump to a chosen date, or set how many days are shown, capped at
 * 14. Tapping an appointment finds it by Id in the view model and pushes either an intervention
 * page with its own view model or a detail page bound to the appointment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XamarinForms.Scheduler;
using GarveLor.ViewModels.Expand;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyroLio;
using CyroLio.ViewModelsBase.Scheduler;
using ModelProject;
using GarveLor.ViewModels.Intereventi;
using GarveLor.Pages.Interventi;
using GarveLor.Localization;
using Acr.UserDialogs;

namespace GarveLor.Pages.Expand
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CollegaPage : ContentPage
	{
        /// <summary>
        /// Set after the first OnAppearing so the toolbar item is added once, even though
        /// OnAppearing runs again whenever the page returns from a pushed page.
        /// </summary>
        bool _alreadyAppeared = false;

		public CollegaPage ()
		{
			InitializeComponent ();

            dayView.PropertyChanged += DayView_PropertyChanged;
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_alreadyAppeared)
            {
                return;
            }

            // BindingContext must already be a CollegaPageViewModel when the page first appears,
            // or this cast throws.
            if (((CollegaPageViewModel)BindingContext).CanVisualizzarePianifica)
            {
                var MoreToolbarItem = new ToolbarItem { IconImageSource = App.ConvertImage(nameof(CommonResource.Action), nameof(CommonResource.action_toolbarmore)) };
                MoreToolbarItem.Clicked += MoreToolbarItem_Clicked;
                ToolbarItems.Add(MoreToolbarItem);
            }
            _alreadyAppeared = true;
        }

        private void DayView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(dayView.Days))
            {
                RicalcolaIntervalloMostrato();
            }
        }

        private void RicalcolaIntervalloMostrato()
        {
            try
            {
                var days = dayView.Days;

                // With an empty Days list both ends fall back to DateTime.MinValue, so the label
                // still gets a value.
                DateTime primoGiorno = days.FirstOrDefault();
                DateTime ultimoGiorno = days.LastOrDefault();

                // The label uses the current culture's month name plus a two-digit year. Comparing
                // the formatted strings means two months with the same name in different years
                // still count as different, giving the "first - last" form.
                string etichettaPrimoGiorno = primoGiorno.ToString("MMMM yy");
                string etichettaUltimoGiorno = ultimoGiorno.ToString("MMMM yy");

                if (etichettaPrimoGiorno == etichettaUltimoGiorno)
                {
                    IntervalloVisualizzato.Text = etichettaPrimoGiorno;
                }
                else
                {
                    IntervalloVisualizzato.Text = etichettaPrimoGiorno + " - " + etichettaUltimoGiorno;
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
                // Each localized label maps to an action code. The action sheet returns the tapped
                // label's text, which is looked up here, so the Cancel label is not a key and
                // leads to no action.
                Dictionary<string, int> settings = new Dictionary<string, int>()
                {
                    { CostantiApp.ResourceManager.GetString("Scheduler_VaiAOggi"), 0 },
                    { CostantiApp.ResourceManager.GetString("Scheduler_VaiAData"), 1 },
                    { CostantiApp.ResourceManager.GetString("Scheduler_GiorniVisualizzati"), 10 },
                };

                var settingsKeysArray = settings.Select(k => k.Key).ToArray();

                var option = await DisplayActionSheet(CostantiApp.ResourceManager.GetString("Scheduler_Impostazioni"), TextResources.Annulla, null, settingsKeysArray);

                if (settings.ContainsKey(option))
                {
                    switch (settings[option])
                    {
                        case 0:
                            VaiAData(DateTime.Today);
                            break;
                        case 1:
                            var date = await UserDialogs.Instance.DatePromptAsync(CostantiApp.ResourceManager.GetString("Scheduler_VaiAData"));
                            // A date equal to default(DateTime) is treated as no selection.
                            if (date.Ok && date.SelectedDate != default(DateTime))
                            {
                                VaiAData(date.SelectedDate);
                            }
                            break;
                        case 10:
                            var result = await UserDialogs.Instance.PromptAsync(CostantiApp.ResourceManager.GetString("Scheduler_MessaggioSceltaDayCount"), CostantiApp.ResourceManager.GetString("Scheduler_TitoloMessaggioSceltaDayCount"),
                                CostantiApp.ResourceManager.GetString("Applica"), CostantiApp.ResourceManager.GetString("Annulla"), "", Acr.UserDialogs.InputType.NumericPositive);
                            if (result.Ok)
                            {
                                int windowDayCount = 0;
                                // TryParse leaves 0 when the text is empty or not a number, so the
                                // check below ignores that input.
                                int.TryParse(result.Text, out windowDayCount);
                                if (windowDayCount > 0)
                                {
                                    SetDayCount(windowDayCount);
                                }
                            }
                            break;
                    }
                }
            }
            catch
            {

            }
        }

        public void SetDayCount(int number)
        {
            // Caps the value at 14, so 20 becomes 14 and 5 stays 5. Values below 1 are not checked
            // here; the prompt handler only passes positive numbers.
            dayView.DayCount = (number <= 14) ? number : 14;
        }

        void VaiAData(DateTime data)
        {
            var dateList = new List<DateTime>() { data };
            // Builds DayCount consecutive dates starting at data. For example, with DayCount 3 the
            // list is data, data+1 and data+2. Because the current DayCount is used, set it before
            // calling this.
            for (int i = 1; i <= dayView.DayCount - 1; i++)
            {
                dateList.Add(data.AddDays(i));
            }
            // Replacing Days is what the constructor's PropertyChanged handler watches for, and it
            // refreshes the interval label.
            dayView.Days = dateList;
        }

        async void DayView_Tap(object sender, DevExpress.XamarinForms.Scheduler.SchedulerGestureEventArgs e)
        {
            if (e.AppointmentInfo?.Appointment != null)
            {
                // Matches on the scheduler appointment's Id cast to Guid. First throws if no
                // view-model appointment has that Id.
                var appuntamento = ((CollegaPageViewModel)BindingContext).Appointments.First(a => a.Id == (Guid)e.AppointmentInfo.Appointment.Id);
                if (appuntamento.IsIntervento)
                {
                    var intervento = appuntamento.InterventoModel;
                    var page = new InterventoPage() { Title = intervento.Titolo };
                    // The view model is created with both the intervention and the page, then
                    // assigned as BindingContext before the push.
                    var vm = new InterventoViewModel(intervento, page);
                    page.BindingContext = vm;

                    await Navigation.PushAsync(page);
                }
                else
                {
                    await Navigation.PushAsync(new AppointmentDetailPage()
                    {
                        Title = CostantiApp.ResourceManager.GetString("Dettagli"),
                        BindingContext = appuntamento
                    });
                }
            }
        }
    }
}
