using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Interfacce;
using LibreriaComunicazioneComandi.ModelliComandi;
using MobileDAL;
using ModelProject;
using Plugin.Geolocator;
using GarveLor.Droid.NotifichePush;
using ProgettoFileLocaliXamarin;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidX.Core.Content;
using Xamarin.Forms;
using ILocationListener = Android.Locations.ILocationListener;
using ThreadPriority = Android.OS.ThreadPriority;

namespace GarveLor.Droid.ServiziLocalizzazione
{
    /// <summary>
    /// Tracks location through both LocationManager and Plugin.Geolocator, and posts each fix to
    /// the server only when the saved account belongs to an operator.
    /// </summary>
    [Service()]
    [IntentFilter(new[] { NomeIntent })]
    public class LocationService : Service, ILocationListener
    {
        // The empty delegates let these events be raised without a null check even when no
        // subscriber exists.
        public event EventHandler<LocationChangedEventArgs> LocationChanged = delegate { };
        public event EventHandler<ProviderDisabledEventArgs> ProviderDisabled = delegate { };
        public event EventHandler<ProviderEnabledEventArgs> ProviderEnabled = delegate { };
        public event EventHandler<StatusChangedEventArgs> StatusChanged = delegate { };
        private IBinder binder;
 
        // ID of the ongoing foreground notification. Using the same ID replaces it instead of
        // adding another.
        public const int SERVICE_RUNNING_NOTIFICATION_ID = 10000;
        readonly string logTag = "LocationService";

        public LocationService()
        {
        }
        // The field initializer uses the application context, so LocMgr is already set before
        // OnCreate runs.
        protected Android.Locations.LocationManager LocMgr = Android.App.Application.Context.GetSystemService("location") as Android.Locations.LocationManager;

        public override void OnCreate()
        {
            base.OnCreate();
            Log.Debug(logTag, "OnCreate called in the Location Service");
        }

        private const string TAG = "LocationServicePss";
        private const string NomeIntent = "com.torlerix.nexservice";
        private String _usernameUtilizzato = "Sconosciuto";
        private String _hostUtilizzato = "Sconosciuto";
        // Maximum age, in minutes, accepted for a last-known fix. It is also sent as Precisione in
        // the payload.
        private const int MinutiMassimiPosizione = 20;

        [Obsolete("deprecated in base class")]
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            SendNotification($"LocationService started {DateTime.Now}", 1237);

            var status = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation);
            SendNotification($"Status Perm Loc: {status}", 1298);
            // Without fine-location permission the service leaves the foreground and stops itself.
            // Each step is wrapped separately so that one failing does not skip the other.
            if (status != Android.Content.PM.Permission.Granted)
            {
                SendNotification($"PERMESSO LOCATION FAIL", 1237);
                try
                {
                    this.StopForeground(StopForegroundFlags.Remove);
                }
                catch (Exception e)
                {
                }
                try
                {
                    this.StopSelf();
                }
                catch (Exception e)
                {
                }

                return StartCommandResult.Sticky;
            }



            // Calling this on every start is harmless because ScheduleNextUpdate returns early
            // when the alarm is already registered.
            ScheduleNextUpdate();

            // From API 26 the notification needs a channel, so the service is promoted to the
            // foreground only on those versions.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var notification = new Notification.Builder(this, MyFirebaseMessagingService.CHANNEL_ID_SERVICE)
                    .SetContentTitle("Strumenti Tecnici")
                    .SetContentText("Tenere premuto per nascondere")
                    .SetSmallIcon(Resource.Drawable.torlerix_icon)
                    .SetContentIntent(BuildIntentToShowMainActivity())
                    .SetSound(null, null)
                     .SetOngoing(true)
                    .Build();


                this.StartForeground(SERVICE_RUNNING_NOTIFICATION_ID, notification);
            }

            // Neither call is awaited, so OnStartCommand returns at once while both run. Each one
            // checks the credentials on its own.
            DoWork();
            InviaPosizione(true);
            return StartCommandResult.Sticky;
        }

        private PendingIntent BuildIntentToShowMainActivity()
        {
            Intent notificationIntent = new Intent(this, typeof(MainActivity));

            var pendingIntent = PendingIntent.GetActivity(this, 0, notificationIntent, 0);
            return pendingIntent;
        }

        // Returns true only for an operator. A stored IsOperatore value decides without any
        // network call; the server login is consulted only when the flag is null. Missing or
        // unsaved credentials give false.
        private async Task<bool> CredenzialiLocaliOk()
        {
            var wp = new XamarinLocalProvider();

            //Prendo credenziali Account Salvate
            DatiAccesso credo = await wp.GetCredenziali();

            if (credo != null && credo.Salvate)
            {
                if (credo.IsOperatore.HasValue)
                {
                    if (credo.IsOperatore.Value == false)
                    {
                        return false;
                    }
                }

                if (credo.IsOperatore.HasValue)
                {
                    if (credo.IsOperatore.Value)
                    {
                        return true;
                    }
                }

                //La Login
                EsitoLogin loginTry = await new UnitOfWork(null, null).ContestoOnline.IsLoginValid(credo.Username, credo.Password, credo.Host, credo.Protocollo, credo.AccessToken, credo.RefreshToken);
                if (loginTry != null)
                {
                    if (loginTry.Riuscito == true)
                    {
                        if (loginTry.Utente.IsOperatore == true)
                        {
                            return true;

                        }
                    }
                }

            }

            return false;

        }



        public override IBinder OnBind(Intent intent)
        {
            Log.Debug(logTag, "Client now bound to service");
            // A new binder is created on every bind, and it exposes this service instance.
            binder = new LocationServiceBinder(this);
            return binder;
        }


        // With eseguiPreLogicaUpdates false, only the permission check runs and no LocationManager
        // updates are requested.
        public void StartLocationUpdates(bool eseguiPreLogicaUpdates = true)
        {
            //We can set different criteria based on requirements.
            Criteria locationCriteria = new Criteria();
            var status = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation);


            SendNotification($"Status Perm Loc: {status}", 1298);
            if (status == Android.Content.PM.Permission.Granted)
            {
                SendNotification($"PERMESSO LOCATION OKK", 1237);
            }
            else
            {
                SendNotification($"PERMESSO LOCATION FAIL", 1237);
            }


            if (eseguiPreLogicaUpdates)
            {
                // These criteria matter only when GPS is not enabled, because
                // GetBestLocationProviderPss returns GPS first.
                locationCriteria.Accuracy = Accuracy.NoRequirement;
                locationCriteria.PowerRequirement = Power.Medium;


                string locationProvider = GetBestLocationProviderPss(LocMgr, locationCriteria);

                Log.Debug(logTag, $"You are about to get location updates via {locationProvider}");

                // Updates arrive at most every 30 000 ms and only after a move of 30 m.
                LocMgr.RequestLocationUpdates(locationProvider, 30000, 30, this);

                Log.Debug(logTag, "Now sending location updates");
                SendNotification("AUTO: LocMgr Start", 1237);
            }
        }

        private bool IsAlarmSet()
        {
            // With NoCreate, GetBroadcast returns null when no matching PendingIntent exists. The
            // match depends on the same request code 0 and NomeIntent action used in
            // ScheduleNextUpdate.
            bool willFire = null != PendingIntent.GetBroadcast(this, 0, new Intent(NomeIntent), PendingIntentFlags.NoCreate);
            return willFire;
        }


        private void ScheduleNextUpdate()
        {
            try
            {
                if (IsAlarmSet())
                {
                    Log.Debug(TAG, "Alarm already set");
                    return;
                }

                var alarmService = "alarm";
                var alarmManager = (AlarmManager)this.GetSystemService(alarmService);
                var intent = new Intent(NomeIntent);
                var pendingIntent = PendingIntent.GetBroadcast(this, 0, intent, PendingIntentFlags.UpdateCurrent);


                // Half a day is 12 hours. The first trigger is one interval from now on the
                // elapsed-realtime clock, and it wakes the device.
                var interval = AlarmManager.IntervalHalfDay;


                long timeToRefresh = SystemClock.ElapsedRealtime() + interval;
                alarmManager.SetRepeating(AlarmType.ElapsedRealtimeWakeup, timeToRefresh, interval, pendingIntent);
            }
            catch (Exception e)
            {
            }
        }


        // Returns null when there is no fix, the fix comes from a mock provider, the fix is older
        // than MinutiMassimiPosizione, or anything throws. For example, a fix taken 25 minutes ago
        // gives null.
        private Android.Locations.Location GetLocationAttuale()
        {
            try
            {
                Android.Locations.Criteria locationCriteria = new Android.Locations.Criteria();
                var locationResult = GetBestActualLocation(LocMgr, true);


                if (locationResult == null) return null;
                if (locationResult.IsFromMockProvider) return null;

                // Location.Time is in milliseconds since the Unix epoch in UTC, so it is compared
                // with UtcNow.
                var dataoraLocation = FromUnixTime(locationResult.Time);
                TimeSpan diff = DateTime.UtcNow - dataoraLocation;

                if (diff.TotalMinutes > MinutiMassimiPosizione)
                {
                    SendNotification($"LocaOLD ({dataoraLocation:G}) [{diff.TotalMinutes:0.00} min.]", 1288);
                    return null;
                }

                return locationResult;
            }
            catch (Exception e)
            {
                return null;
            }
        }




        // GPS is chosen whenever it is enabled. Otherwise GetBestProvider picks among the enabled
        // providers and can return null when none match.
        private string GetBestLocationProviderPss(Android.Locations.LocationManager lm, Android.Locations.Criteria locationCriteria)
        {
            var providers = lm.GetProviders(true);


            foreach (var provider in providers)
            {
                Log.Debug(logTag, $"QUESTO E UN PROVIDER:{provider}");
            }



            if (providers.Contains(LocationManager.GpsProvider))
                return LocationManager.GpsProvider;

            return lm.GetBestProvider(locationCriteria, true);
        }

        // A last-known GPS fix wins outright, whatever its accuracy. Failing that, the fix with
        // the smallest Accuracy radius among the other enabled providers wins.
        private Android.Locations.Location GetBestActualLocation(LocationManager lm, bool forza = true)
        {
            var locProviders = lm.GetProviders(true).ToList();

            Android.Locations.Location bestResult = null;
            if (locProviders.Contains(LocationManager.GpsProvider))
            {
                var locationCheck = lm.GetLastKnownLocation(LocationManager.GpsProvider);
                Log.Debug(logTag, $"TESTLOCA ORDIGINS:ABout to get location updates via {"GPS"} -==> {locationCheck}");

                if (locationCheck != null)
                {
                    bestResult = locationCheck;
                    return bestResult;
                }
                // GPS is removed from the list so the loop does not query it a second time.
                locProviders.Remove(LocationManager.GpsProvider);
            }


            foreach (var provider in locProviders)
            {
                var locationCheck = lm.GetLastKnownLocation(provider);
                Log.Debug(logTag, $"TESTLOCA:ABout to get location updates via {provider} -==> {locationCheck}");

                if (locationCheck != null)
                {
                    if (bestResult == null || locationCheck.Accuracy < bestResult.Accuracy)
                    {
                        bestResult = locationCheck;
                        Log.Debug(logTag, $"TESTLOCA: BESTIA {provider} -==> {locationCheck}");
                    }
                }
            }

            return bestResult;
        }

        // The argument is in milliseconds. For example, 86 400 000 gives 1970-01-02 00:00 UTC.
        public DateTime FromUnixTime(long unixTime)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddMilliseconds(unixTime);
        }


        // Callers do not await this method. Every exception is caught here and reported through
        // SendNotification.
        public async Task DoWork()
        {

            try
            {
                var datiLocaliOk = await CredenzialiLocaliOk();
                if (!datiLocaliOk)
                {
                    SendNotification($"PARAMETRI LOCATION NON VALIDI", 1237);
                    return;
                }

                // The false argument registers no LocationManager listener here; positions come
                // from the Geolocator listener started next.
                StartLocationUpdates(false);

                await AttivaLogicaAutomatica();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                SendNotification($"ERRL: {e.Message}", 1289);
            }


        }



        // The pre-check is optional. Reading the fix and sending it run on a new thread, so the
        // caller is not blocked.
        private async Task InviaPosizione(bool eseguiPreControllo = true)
        {
            if (eseguiPreControllo)
            {
                var datiLocaliOk = await CredenzialiLocaliOk();
                if (!datiLocaliOk)
                {
                    SendNotification($"PARAMETRI LOCATION NON VALIDI", 1237);
                    return;
                }
            }

            new Thread(new ThreadStart(() =>
            {
                try
                {
                    Android.Locations.Location location = GetLocationAttuale();
                    if (location != null)
                    {
                        SendNotification("GET LOCATION CICLICO", 1288);
                        // This call is not awaited. InviaLocation catches its own exceptions.
                        InviaLocation(location);
                        SendNotification($"{location.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture)} {location.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture)}", 1289);
                    }
                    else
                    {
                        SendNotification("IMPOSSIBILE GET-TARE,GETTO ADV", 1288);
                        // With no recent last-known fix, an active position request is made
                        // instead.
                        SendLocationAttivamente();
                    }
                }
                catch (Exception e)
                {
                    SendNotification("IMPOSSIBILE GET-TARE !!!", 1288);
                }
            })).Start();

        }

        // Starts the background listener first, then makes a one-shot GetPositionAsync request.
        // Any failure is only reported.
        private async Task SendLocationAttivamente()
        {
            try
            {
                await AttivaLogicaAutomatica();
                SendNotification("Ottengo una location veramente...", 1237);
                //Per schermo spento le location automatiche non lavorano più
                var locator = CrossGeolocator.Current;
                Plugin.Geolocator.Abstractions.Position locVera = await locator.GetPositionAsync();

                SendNotification("Ottenuta una location veramente!!", 1237);
                var locObsolete = TrasformaLocation(locVera);
                await InviaLocation(locObsolete);

            }
            catch (Exception e)
            {
                SendNotification($"Errore location effettiva: {e.Message}", 1237);
            }


        }

        private async Task AttivaLogicaAutomatica()
        {
            // The IsListening check keeps the PositionChanged handler from being subscribed twice.
            // The listener uses a 2-minute minimum interval and a 50 m minimum distance, with
            // heading included.
            if (!CrossGeolocator.Current.IsListening)
            {
                CrossGeolocator.Current.PositionChanged += Current_PositionChanged;
                await CrossGeolocator.Current.StartListeningAsync(TimeSpan.FromMinutes(2), 50, true, new Plugin.Geolocator.Abstractions.ListenerSettings
                {
                    ActivityType = Plugin.Geolocator.Abstractions.ActivityType.AutomotiveNavigation,
                    AllowBackgroundUpdates = true,
                    DeferLocationUpdates = true,
                    DeferralDistanceMeters = 50,
                    DeferralTime = TimeSpan.FromMinutes(3),
                    ListenForSignificantChanges = true,
                    PauseLocationUpdatesAutomatically = false
                });
            }
        }
        // Only latitude, longitude, speed and heading are copied. Time stays 0, accuracy is left
        // unset, and the provider name is "custompss".
        private Android.Locations.Location TrasformaLocation(Plugin.Geolocator.Abstractions.Position locVera)
        {
            var locObsolete = new Android.Locations.Location("custompss");
            locObsolete.Latitude = locVera.Latitude;
            locObsolete.Longitude = locVera.Longitude;
            locObsolete.Speed = (float)locVera.Speed;
            locObsolete.Bearing = (float)locVera.Heading;

            return locObsolete;
        }


        // Plugin positions are converted so that both sources go through OnLocationChanged.
        private void Current_PositionChanged(object sender, Plugin.Geolocator.Abstractions.PositionEventArgs e)
        {
            Android.Locations.Location location = TrasformaLocation(e.Position);
            OnLocationChanged(location);

        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            Log.Debug(logTag, "Service has been terminated");
            // Unregisters this service from LocationManager updates.
            LocMgr.RemoveUpdates(this);
        }

        // Raises LocationChanged for bound clients, then sends the fix without awaiting the send.
        public void OnLocationChanged(Android.Locations.Location location)
        {
            LocationChanged(this, new Android.Locations.LocationChangedEventArgs(location));
            Log.Debug(logTag, $"Latitude is {location.Latitude}");
            Log.Debug(logTag, $"Longitude is {location.Longitude}");
            Log.Debug(logTag, $"Altitude is {location.Altitude}");
            Log.Debug(logTag, $"Speed is {location.Speed}");
            Log.Debug(logTag, $"Accuracy is {location.Accuracy}");
            Log.Debug(logTag, $"Bearing is {location.Bearing}");
            SendNotification("LOCATION CHANGED", 1237);
            InviaLocation(location);
        }

        private void SendNotification(String titolo, int codice = 1237)
        {
        }

        // The status strings collect the outcome. A summary is sent only when the send did not
        // succeed or needed retries.
        private async Task InviaLocation(Android.Locations.Location location)
        {
            SendNotification("Sto per mandare la location....", 1237);

            var partito = DateTime.Now;
            String locationApposto = "BO";
            String utenteApposto = "BO";
            String invioApposto = "BO";

            // Fallback device identifier, used when the local phone info has none.
            String identificativoTelefono = "MINOSO";



            SendNotification("INVIO LOCA", 1238);
            try
            {

                var wp = new XamarinLocalProvider();

                DatiAccesso credo = await wp.GetCredenziali();   //Prendo credenziali Account Salvate
                InformazioniTelefonoLocali infoTelefono = await wp.GetInfoTelefonoLocali();

                if (!string.IsNullOrEmpty(infoTelefono?.IdentificativoTelefono))
                {
                    identificativoTelefono = infoTelefono.IdentificativoTelefono;
                }

                // When GPSBloccato is set on the phone info, nothing is sent.
                var gpsBloccato = infoTelefono != null && infoTelefono.GPSBloccato;

               
                int tentativi = 0;

                if (credo != null && credo.Salvate && !gpsBloccato)
                {
                    _usernameUtilizzato = credo.Username;
                    _hostUtilizzato = credo.Host;
                    utenteApposto = "OK";
                    locationApposto = "OK";
                    UnitOfWork uow = new UnitOfWork(null,null);
                    var credeValide = false;
                    var serverOnline = false;
                    UtenteEsportato utente = null;
                    EsitoLogin esitoLoginRilevato = null;

                    // Makes up to 4 login attempts. A null result means the server was
                    // unreachable, and each such attempt waits 5 s, so at most 20 s in total. Any
                    // non-null result ends the loop, even when the credentials were rejected.
                    for (int i = 0; i < 4; i++)
                    {
                        if (serverOnline) break;
                        EsitoLogin loginTry = await uow.ContestoOnline.IsLoginValid(credo.Username, credo.Password, credo.Host, credo.Protocollo, credo.AccessToken, credo.RefreshToken);

                        if (loginTry == null)
                        {
                            invioApposto = "NOSERVER";
                            tentativi++;
                        }
                        else
                        {
                            credeValide = loginTry.Riuscito;
                            serverOnline = true;
                            utente = loginTry.Utente;
                            esitoLoginRilevato = loginTry;
                        }

                        


                        if (!credeValide && loginTry != null)
                        {
                            invioApposto = "CREDEERRATE";
                        }

                        if (!serverOnline)
                        {
                            await Task.Delay(5000);
                        }

                    }

                    if (credeValide)
                    {
                        // Uses the access token from this login result rather than the stored one.
                        await uow.InitBackground(credo.Username, credo.Password, credo.Host, esitoLoginRilevato.AccessToken, credo.RefreshToken, credo.Protocollo);

                        
                        locationApposto = $"Prov:{location.Provider}";
                        // The server's user record decides the operator check here, whatever the
                        // stored flag says.
                        if (utente.IsOperatore)
                        {
                            //Costruzione Modello
                            InfoLocalizzazione posizioneOperatore = new InfoLocalizzazione();
                            posizioneOperatore.DataRilevazione = DateTime.Now;
                            posizioneOperatore.Latitudine = location.Latitude;
                            posizioneOperatore.Longitudine = location.Longitude;
                            // Converts m/s to km/h. For example, 10 m/s becomes 36.
                            posizioneOperatore.Velocita = location.Speed * 3.6;
                            posizioneOperatore.Direzione = location.Bearing;
                            posizioneOperatore.LocalizzazioneAttiva = true;
                            // Set to the 20-minute age limit, not to the fix's Accuracy.
                            posizioneOperatore.Precisione = MinutiMassimiPosizione;
                            posizioneOperatore.IdentificazioneCell = identificativoTelefono;
                            posizioneOperatore.Background = true;

                            var risultatoInvio= await uow.ContestoOnline.RepositoryUtenti.SetLocalizzazioneDispositivoConErrore(posizioneOperatore,uow);
                            // Item1 is the success flag and Item2 carries the error text.
                            if (risultatoInvio.Item1)
                            {
                                invioApposto = "BOMBA";
                                SendNotification("INVIATA LOCA", 1237);
                              
                            }
                            else
                            {
                                invioApposto = risultatoInvio.Item2;
                                SendNotification("FA_", 1237);
                            }
                        }
                        else
                        {
                            invioApposto = "NOOPERA";
                        }

                    }

                }
                else
                {

                    utenteApposto = "NON PRESENTI";

                }

                if (invioApposto != "BOMBA" || tentativi > 0)
                {
                    var testoNotifica = $"Inv:{invioApposto}-Ut:{utenteApposto}-Loc:{locationApposto}-Tent:{tentativi}-Back partito {partito:G}";
                    SendNotification(testoNotifica, 1244);
                }
            }
            catch (Exception e)
            {

            }

        }

        public void OnProviderDisabled(string provider)
        {
            ProviderDisabled(this, new Android.Locations.ProviderDisabledEventArgs(provider));
        }

        public void OnProviderEnabled(string provider)
        {
            ProviderEnabled(this, new Android.Locations.ProviderEnabledEventArgs(provider));
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
            StatusChanged(this, new Android.Locations.StatusChangedEventArgs(provider, status, extras));
        }
    }

    /// <summary>
    /// Lets a client bound via OnBind reach the running LocationService instance.
    /// </summary>
    public class LocationServiceBinder : Binder
    {
        protected LocationService service;
        public LocationService Service
        {
            get
            {
                return this.service;
            }
        }
        public bool IsBound { get; set; }

        public LocationServiceBinder(LocationService service)
        {
            this.service = service;
        }
    }

    public class ServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }
}
