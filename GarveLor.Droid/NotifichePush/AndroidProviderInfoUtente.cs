/*
 * Builds and holds a phone's identity, notification token and location state for the shared
 * provider interface. The constructor publishes the instance in the static Istanza, then reads
 * telephony data, derives an identifier, collects hardware and display details and tries to pick
 * up a push token. Location work starts with EseguiLogicaPermessi and only then starts the
 * background service. A first permission check also rewrites the static REQUIRED_PERMISSIONS and
 * ChiediMessaggioBackground, which RequestLocationPermission later reads. Fixes pushed in through
 * RaiseLocation are cached for GetInfoLocalizzazione and forwarded to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using LibreriaComunicazioneComandi.ModelliComandi;
using Microsoft.AppCenter.Analytics;
using ModelProject;
using Plugin.CurrentActivity;
using GarveLor.Droid.NotifichePush;
using GarveLor.xDevice;
using String = System.String;

namespace GarveLor.Droid.NotifichePush
{
	public class AndroidProviderInfoUtente : Interfacce.IProviderInfoDispositivo
	{
		/// <summary>
		/// Set at the start of the constructor, so it always points to the most recently built
		/// provider.
		/// </summary>
		public static AndroidProviderInfoUtente Istanza;

		private const bool VerificaBackground = true;
		string senderId = "YOUR_FCM_SENDER_ID";

		#region LOGICA LOCATION
		/// <summary>
		/// Not readonly: on Android Q and later GetStatusPermissionLocation(true) replaces the
		/// fine-location entry with the background-location permission once fine location is
		/// granted.
		/// </summary>
		private static string[] REQUIRED_PERMISSIONS = new string[]
		{
			Android.Manifest.Permission.AccessFineLocation
		};

		/// <summary>
		/// Request code passed to ActivityCompat.RequestPermissions, so the permission result can
		/// be matched to this request.
		/// </summary>
		private static readonly int RC_REQUEST_LOCATION_PERMISSION = 1000;
		private static bool ChiediMessaggioBackground = false;

		#endregion


		#region LOGICA TOKEN
		const string PackageName = "torlerix_mobile.torlerix_mobile";
		private string _tokenNotifiche;
		private string _identTelefono;
		string telephonySIMSerialNumber = "SCONOSCIUTO";
		string numeroTelefono = "SCONOSCIUTO";
		private string _modelloTelefono = "SCONOSCIUTO";
		private string _codiceVersioneApp = "SCONOSCIUTO";
		private string _skuTelefono = "SCONOSCIUTO";
		private string _manufattore = "SCONOSCIUTO";
		private string _infoTelefono = "SCONOSCIUTO";
		private string _versioneFirmware = "SCONOSCIUTO";
		private string _caratteristicheUtente = "SCONOSCIUTO";
		private string _dettagliGrafici = "Sconosciuti";
		private string _versioneOs = "Scon. Android";

		public AndroidProviderInfoUtente(Android.Util.DisplayMetrics disp, MainActivity main)
		{
			Istanza = this;
			_mainActivity = main;
			GetIdentificativoTelefono(disp);
			// Runs after the identity fields are filled, so a failure here cannot leave them
			// unset.
			TentaAcquisizioneToken();
			
		}

		private void TentaAcquisizioneToken()
		{
			try
			{
				// Only fills the token when none is set yet, so a token already given through
				// SetTokenNotifiche is not overwritten. Errors are swallowed, so the constructor
				// never fails at this step.
				var token = MyFirebaseIIDService.GetTokenAttuale();
				if (_tokenNotifiche == null)
				{
					DebugHelper.WriteLine($"Setto {token} da passato");
					_tokenNotifiche = token;
				}
			}
			catch (Exception e)
			{
				
			}
			
		}



		public event Interfacce.RicevutoTokenDeviceHandler RicevutoTokenDevice;
		public event Interfacce.RicevutaLocationHandler RicevutaLocation;
		public event Interfacce.InviatoTokenDeviceHandler InviatoTokenDevice;
		public event Interfacce.NotificaRicevutaHandler NotificaRicevuta;

		#endregion


		#region Logica Location


		public async Task StartLocationLogic()
		{
			// Starts the service only when permissions are already granted; otherwise the
			// permission-result handler set up in EseguiLogicaPermessi starts it later.
			if (await EseguiLogicaPermessi())
			{
				StartLocationIntent();
			}

		}

		public async Task StopLocationLogic()
		{

		}

		private void StartLocationIntent()
		{
			// The explicit package limits this action intent to that one application's service.
			Intent serviceToStart = new Intent("com.torlerix.nexservice");
			serviceToStart.SetPackage(PackageName);


			// From Android O, a background app must use StartForegroundService, and the started
			// service must then call StartForeground shortly afterwards.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
			{
				
				Android.App.Application.Context.StartForegroundService(serviceToStart);
				return;
			}

			Android.App.Application.Context.StartService(serviceToStart);

		}


		public async Task<Interfacce.PosizioneCorrente> GetPosizioneCorrente()
		{
			try
			{
				var criteria = new Criteria();
				var locMgr = Android.App.Application.Context.GetSystemService("location") as LocationManager;

				// A fix is rejected when there is none, when it comes from a mock provider, or
				// when it is older than 20 minutes. For example, a fix taken 25 minutes ago
				// returns null.
				var last = GetBestActualLocation(locMgr);
				if (last == null)
					return null;

				if (last.IsFromMockProvider)
					return null;

				var dataoraLocation = UnixTimeStampToDateTime(last.Time);
				var diff = DateTime.UtcNow - dataoraLocation;
				if (diff.TotalMinutes > 20)
					return null;

				return new Interfacce.PosizioneCorrente
				{
					Latitudine = last.Latitude,
					Longitudine = last.Longitude
				};
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		/// <summary>
		/// Prefers the last GPS fix. If GPS has no fix, it picks the enabled provider with the
		/// smallest accuracy radius; for example, 30 m from network and 15 m from passive gives the
		/// passive fix.
		/// </summary>
		private Location GetBestActualLocation(LocationManager lm)
		{
			List<string> providers = lm.GetProviders(true).ToList();
			Location last = null;

			if (providers.Contains("gps"))
			{
				var gpsLoc = lm.GetLastKnownLocation("gps");
				if (gpsLoc != null)
				{
					last = gpsLoc;
					return last;
				}
				else
				{
					providers.Remove("gps");
				}
			}

			foreach (var provider in providers)
			{
				var loc = lm.GetLastKnownLocation(provider);
				if (loc != null)
				{
					if (last == null || loc.Accuracy < last.Accuracy)
					{
						last = loc;
					}
				}
			}

			return last;
		}
		#endregion

		


		/// <summary>
		/// Returns a snapshot of the current fields. Username carries the line number and
		/// CaratteristicheUtente the SIM serial, both "SCONOSCIUTO" when they could not be read.
		/// </summary>
		public InformazioniTelefonoEsportate GetTokenPiattaforma()
		{
			return new InformazioniTelefonoEsportate
			{
				TokenNotifiche = TokenNotifiche,
				SistemaOperativo = SistemaOperativo,
				IdentificativoTelefono = _identTelefono,
				DettagliGrafici = DettagliGrafici,
				DettagliUtente = DettagliUtente,
				Username = numeroTelefono,
				VersioneSistemaOperativo = VersioneSistemaOperativo,
				Manufattore = _manufattore,
				VersioneFirmware = _versioneFirmware,
				SKU = _skuTelefono,
				CaratteristicheUtente = telephonySIMSerialNumber ?? "NESSUNASIM",
				InfoTelefono = _infoTelefono,
				ModelloTelefono = _modelloTelefono,
				CodiceVersioneApp = _codiceVersioneApp
			};
		}

		string GetCodiceVersioneApp()
		{
			// Throws if the package is not installed; the caller catches this and keeps the
			// "SCONOSCIUTO" default.
			return (Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(PackageName,
				0).VersionName);
		}

		private void GetIdentificativoTelefono(Android.Util.DisplayMetrics disp)
		{
			// Stays empty when the device ID cannot be read, so the hash below still has an input.
			string deviceId = String.Empty;
			var telephonyManager = (TelephonyManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.TelephonyService); // To use this the user must have "android.permission.READ_PHONE_STATE"
			if (telephonyManager != null)
			{
				try
				{
					if (!String.IsNullOrEmpty(telephonyManager.DeviceId))
					{
						deviceId = telephonyManager.DeviceId;
						DebugHelper.WriteLine($"DEVID:{telephonySIMSerialNumber}");
					}
				}
				catch (Exception ex)
				{
					DebugHelper.WriteLine(ex);
				}

				try
				{
					// Each telephony read has its own try, so a missing permission on one field
					// does not stop the others.
					if (!String.IsNullOrEmpty(telephonyManager.SimSerialNumber))
					{
						telephonySIMSerialNumber = telephonyManager.SimSerialNumber;
						DebugHelper.WriteLine($"SIM:{telephonySIMSerialNumber}");
					}
				}
				catch (Exception ex)
				{
					DebugHelper.WriteLine(ex);
				}

				try
				{
					if (!String.IsNullOrEmpty(telephonyManager.Line1Number))
					{
						numeroTelefono = telephonyManager.Line1Number;
						DebugHelper.WriteLine($"Telfono:{numeroTelefono}");
					}
				}
				catch (Exception ex)
				{
					DebugHelper.WriteLine(ex);
				}
			}


			string androidId = Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);
			// The most significant half is the hash of the Android ID. The least significant half
			// places the device-ID hash in the upper 32 bits and ORs in the SIM-serial hash, which
			// is the "SCONOSCIUTO" default when the serial is unreadable.
			var devUuid = new Java.Util.UUID(androidId.GetHashCode(), ((long)deviceId.GetHashCode() << 32) | telephonySIMSerialNumber.GetHashCode());
			_identTelefono = devUuid.ToString();


			try
			{
				_versioneOs = $"API {(int) Build.VERSION.SdkInt}";
			}
			catch (Exception e)
			{
				DebugHelper.WriteLine(e.Message);
			}


			try
			{
				_modelloTelefono = $"{Devices.GetDeviceName()}";
			}
			catch (Exception e)
			{
			}


			try
			{
				_codiceVersioneApp = GetCodiceVersioneApp();
			}
			catch (Exception e)
			{
			}

			try
			{
				// Converts to density-independent pixels, for example 1080 px at density 2.75
				// gives 392.
				var width = ConvertPixelsToDp(disp.WidthPixels, disp);
				var height = ConvertPixelsToDp(disp.HeightPixels, disp);
				_dettagliGrafici = $"Res:{width}x{height};Dpi:X:{disp.Xdpi} Y:{disp.Ydpi}";
			}
			catch (Exception e)
			{
			}


			CalcolaInfoTelefono();
		}

		private void CalcolaInfoTelefono()
		{
			try
			{
				_skuTelefono = Build.Device;
			}
			catch (Exception e)
			{
			}
			try
			{
				_manufattore = Build.Manufacturer;
			}
			catch (Exception e)
			{
			}
			try
			{
				// Copies the line number, which is still the "SCONOSCIUTO" default when it could
				// not be read.
				_infoTelefono = numeroTelefono ?? "NUMERO SCONOSCIUTO";
			}
			catch (Exception e)
			{
			}
		}

		private int ConvertPixelsToDp(float pixelValue, Android.Util.DisplayMetrics disp)
		{
			// The cast truncates toward zero rather than rounding.
			var dp = (int) (pixelValue / disp.Density);
			return dp;
		}

		#region IProvider

		public string Username { get; set; }

		public async Task<InfoLocalizzazione> GetInfoLocalizzazione()
		{
			// Null until RaiseLocation has stored a first fix.
			return ultimaAcquisita;
		}

		public string TokenNotifiche => _tokenNotifiche;
		public DateTime? ScadenzaToken => null;
		public int SistemaOperativo => 4;
		public string DettagliGrafici => _dettagliGrafici;
		public string VersioneSistemaOperativo => _versioneOs;
		public string Telefono => throw new NotSupportedException();
		public string DettagliUtente => telephonySIMSerialNumber;
		public bool TokenRicevuto => _tokenNotifiche != null;


		public string IdentificativoTelefono
		{
			get => _identTelefono;
			set => _identTelefono = value;
		}

		public bool InTest { get; set; }

		/// <summary>
		/// Overwrites any token taken at construction and always reports success to
		/// RicevutoTokenDevice subscribers.
		/// </summary>
		public void SetTokenNotifiche(string token)
		{
			_tokenNotifiche = token;

			if (RicevutoTokenDevice != null)
			{
				RicevutoTokenDevice(true);
			}


		}

		public void RaiseLocation(Location location)
		{
			try
			{
				var posizione = new InfoLocalizzazione();
				posizione.Latitudine = location.Latitude;
				posizione.Longitudine = location.Longitude;
				// Android reports speed in m/s; times 3.6 gives km/h, so 10 m/s becomes 36.
				posizione.Velocita = location.Speed * 3.6;
				posizione.Direzione = location.Bearing;
				// Records the time this call was made, not the fix time, and Precisione is a fixed
				// 25 whatever the fix accuracy.
				posizione.DataRilevazione = DateTime.Now;
				posizione.LocalizzazioneAttiva = true;
				posizione.Precisione = 25;
				posizione.IdentificazioneCell = _identTelefono ?? "Unknow Android";
				ultimaAcquisita = posizione;
				if (RicevutaLocation != null)
				{
					RicevutaLocation(posizione);
				}
			}
			catch (Exception e)
			{
			}
		}

		private InfoLocalizzazione ultimaAcquisita;
		private LocationManager lmg;
		private MainActivity _mainActivity;

		public void SetProviderAndroid(LocationManager locMgr)
		{
			lmg = locMgr;
		}



		#endregion
		
		/// <summary>
		/// Returns false only when it has just asked for a permission. It returns true when local
		/// credentials are not set up, when the permission is already granted, or when an exception
		/// occurs.
		/// </summary>
		public async Task<bool> EseguiLogicaPermessi()
		{
			try
			{
				var contesto = CrossCurrentActivity.Current.Activity;

				if (await BootReceiver.CredenzialiLocaliOk())
				{
					try
					{
						// Passing true also switches the next request to background location once
						// fine location is granted.
						var status = GetStatusPermissionLocation(true);

						SendAnalitic($"Status STARTO Perm Loc: {status}");

						if (status != Permission.Granted)
						{
							SendAnalitic("PERMESSO LOCATION FAIL - chiedo");
							RequestLocationPermission();
							var mainActivity = contesto as MainActivity;
							if (mainActivity != null)
							{
								// Declared as null first so the lambda can unsubscribe itself; it
								// runs only on the first permission response.
								EventHandler<PermissionResultEventArgs> gestoreRisposta = null;
								gestoreRisposta = (sender, args) =>
								{
									mainActivity.RispostaPermessoAccessFineLocationRicevuta -= gestoreRisposta;

									if (args.GrantResults != null && args.GrantResults.All(x => x == Permission.Granted))
									{
										StartLocationIntent();
									}
								};
								mainActivity.RispostaPermessoAccessFineLocationRicevuta += gestoreRisposta;
							}

							return false;
						}
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
			return true;

		}
		
		private void RequestLocationPermission()
		{
			var contesto = CrossCurrentActivity.Current.Activity;

			// After the switch to background location, the user is first asked through a dialog;
			// "No" requests nothing.
			if (ChiediMessaggioBackground && _mainActivity != null)
			{
				// check if need to show rationale
				// display UI with rationale
				// user selects OK, proceed with request
				var builder = new Android.App.AlertDialog.Builder(_mainActivity);
				builder.SetTitle("Location");
				builder.SetMessage("Vuoi abilitare la logica di Location in Background per il calcolo tempo strada?");
				builder.SetPositiveButton("Si", (senderAlert, args) =>
				{
					ActivityCompat.RequestPermissions(contesto, REQUIRED_PERMISSIONS, RC_REQUEST_LOCATION_PERMISSION);
				});
				builder.SetNegativeButton("No", (senderAlert, args) =>
				{
					return;
				});

				builder.Create().Show();

				return;
			}

			ActivityCompat.RequestPermissions(contesto, REQUIRED_PERMISSIONS, RC_REQUEST_LOCATION_PERMISSION);
		}

		private void SendAnalitic(string log)
		{
			var eventProperties = new Dictionary<string, string>();
			Analytics.TrackEvent(log, eventProperties);
		}

		public async Task<bool> LogicaPermessiOk()
		{
			try
			{
				// Passing false only reads the status and leaves the stored request state
				// unchanged; any exception counts as not granted.
				var status = GetStatusPermissionLocation(false);

				return status == Permission.Granted;
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		private static Permission GetStatusPermissionLocation(bool settaPermessiGiusti)
		{
			var contesto = CrossCurrentActivity.Current.Activity;

			Permission status;

			// On Q and later, a granted fine-location permission makes the result reflect the
			// background-location status. Below Q, only fine location is checked.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
			{
				status = ContextCompat.CheckSelfPermission(contesto, Android.Manifest.Permission.AccessFineLocation);
				if (status == Permission.Granted)
				{
					if (settaPermessiGiusti)
					{

						REQUIRED_PERMISSIONS = new string[]
						{
							Android.Manifest.Permission.AccessBackgroundLocation
						};

						ChiediMessaggioBackground = true;
					}


					status = ContextCompat.CheckSelfPermission(contesto,
						Android.Manifest.Permission.AccessBackgroundLocation);



				}
			}
			else
			{
				status = ContextCompat.CheckSelfPermission(contesto,
					Android.Manifest.Permission.AccessFineLocation);
			}

			return status;
		}
		/// <summary>
		/// The input is milliseconds since the Unix epoch, giving a UTC time; for example, 60000
		/// gives 00:01:00 on the epoch day.
		/// </summary>
		internal static DateTime UnixTimeStampToDateTime(long unixTime)
		{
			System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			dtDateTime = dtDateTime.AddMilliseconds(unixTime);
			return dtDateTime;
		}
		
	}
}
