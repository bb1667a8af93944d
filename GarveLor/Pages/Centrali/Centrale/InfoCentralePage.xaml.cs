/*
 * Xamarin.Forms page that awaits CaricaAttrezzatura on its bound CentraleViewModel each time it
 * appears.
 */
using System;
using GarveLor.ViewModels.Centrali;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Centrali.Centrale
{
    public partial class InfoCentralePage : ContentPage
    {
        public InfoCentralePage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // BindingContext must be a CentraleViewModel before the page appears, or this cast
            // throws.
            await ((CentraleViewModel)BindingContext).CaricaAttrezzatura();

        }
    }
}
