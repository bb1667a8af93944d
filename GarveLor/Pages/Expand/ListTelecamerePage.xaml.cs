/*
 * Lists exported cameras and opens a tapped camera's RTSP stream. On iOS the URL goes to an
 * external player through a dependency service; on other platforms an in-app video player page is
 * pushed. Taps are ignored if the current user may not view sensitive information.
 */
using ModelProject;
using Plugin.Connectivity;
using GarveLor.Helpers;
using GarveLor.Localization;
using GarveLor.Pages.Expand.UtilVideo;
using CyroLio;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Pages.Expand
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListTelecamerePage : ContentPage
	{
		public ListTelecamerePage()
		{
			InitializeComponent();
			Lista.ItemTapped += Tap;
		}

		async void Tap(object sender, ItemTappedEventArgs e)
		{
			if (e.Item == null || !CostantiApp.Utente.PuoVisualizzareInfoSensibili)
				return;
			// The cast assumes every list item is a TelecameraEsportata.
			TelecameraEsportata telecamera = (TelecameraEsportata)e.Item;

			// se è attivo lo stream lo apro
			if (string.IsNullOrEmpty(telecamera.UrlRstp) && string.IsNullOrEmpty(telecamera.UrlWeb))
			{
				// Shown only when the camera has neither an RTSP nor a web address.
				await DisplayAlert(TextResources.TitoloMessaggio_Errore, TextResources.Messaggio_NoIndirizzoStream, TextResources.Ok);
			}
			else if (!string.IsNullOrEmpty(telecamera.UrlRstp))
			{
				if (Device.RuntimePlatform == Device.iOS)
				{
					// su IOS utilizzo il player esterno
					DependencyService.Get<IRtspStream>(DependencyFetchTarget.GlobalInstance)
							  .OpenApp(telecamera.UrlRstp);
				}
				else
				{
					ApriFlussoRtsp(telecamera.UrlRstp, telecamera.Nome);
				}
			}

		}


		private void ApriFlussoRtsp(string rtsp, string nome)
		{
			var playerVideo = new VideoPlayerOctanePage()
			{
				Title = nome
			};
			playerVideo.SetVideo(rtsp, TipoVideoVisualizzato.FileWeb, nome, false);
			// Not awaited, so this method returns before navigation completes.
			Navigation.PushAsync(playerVideo);
		}


		protected async Task<bool> ChiediConferma(string messaggio, string titolo)
		{
			// DisplayAlert yields true when the user picks the Si button and false for No.
			return await DisplayAlert(titolo, messaggio, TextResources.Si, TextResources.No);

		}

	}
}
