using Interfacce;
using ModelProject;
using CyroLio.ViewModelsBase;
using System;
using CyroLio.ViewModelsBase.Utente;
using System.Threading.Tasks;

namespace CyroLio {
	/// <summary>
	///     Contiene le definizioni delle costanti e di tutti gli elementi environment singleton
	///     accessibili da ogni parte dell' app
	/// </summary>
	public static class CostantiApp {
        /// <summary>
        /// Updates both tokens in memory; with save true, blocks until both are written to the
        /// stored credentials. Task.Run keeps the await off the caller's context so Wait cannot
        /// deadlock on it.
        /// </summary>
        public static void SetTokens(string accessToken, string refreshToken, bool save = true) {
			AccessToken = accessToken;
			RefreshToken = refreshToken;
            if (save) Task.Run(async () => await SaveTokens(true, true)).Wait();

		}
		/// <summary>
		/// Only the access token is written back; the stored refresh token is left as it was.
		/// </summary>
		public static void SetAccessToken(string accessToken, bool save = true) {
			AccessToken = accessToken;
            if (save) Task.Run(async () => await SaveTokens(true, false)).Wait();
        }
		/// <summary>
		/// Only the refresh token is written back; the stored access token is left as it was.
		/// </summary>
		public static void SetRefreshToken(string refreshToken, bool save = true) {
            RefreshToken = refreshToken;
            if (save) Task.Run(async () => await SaveTokens(false, true)).Wait();
        }

		/// <summary>
		/// Writes the tokens into the saved credentials only when the user chose to save them. Any
		/// exception is swallowed, so a failed write leaves the in-memory tokens set but unsaved.
		/// </summary>
		private static async Task SaveTokens(bool access, bool refresh) {
			try {
                // Before the unit of work or local provider is set, tokens stay in memory only.
                if (UnitOfWork == null || UnitOfWork.ProviderLocale == null) return;

                DatiAccesso datiAccesso = await UnitOfWork.ProviderLocale.GetCredenziali();
				// Nothing is saved when no credentials exist or they were not marked as saved, so
				// tokens are never persisted for a user who did not store credentials.
				if (datiAccesso == null || !datiAccesso.Salvate) return;

				// A null or blank token never overwrites the stored one, so clearing a token in
				// memory leaves the old value on disk.
				if(access)if (!string.IsNullOrWhiteSpace(AccessToken)) datiAccesso.AccessToken = AccessToken;
				if(refresh)if (!string.IsNullOrWhiteSpace(RefreshToken)) datiAccesso.RefreshToken = RefreshToken;
				
				await UnitOfWork.ProviderLocale.SetCredenziali(datiAccesso);
			} catch (Exception) {
				// Stops only under a debugger; otherwise the failure passes silently.
				if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
			}
		}

		/// <summary>
		/// indica ogni quanti secondi viene fatto il refresh degli eventi
		/// </summary>
		public const int SecondiRefreshEventi = 10;

		/// <summary>
		/// indica ogni quanti secondi viene fatto il refresh dei sensori
		/// </summary>
		public const int SecondiRefreshSensori = 5;

		/// <summary>
		/// indica ogni quanti secondi viene fatto il refresh dei gruppi logici
		/// </summary>
		public const int SecondiRefreshGruppi = 5;

		/// <summary>
		/// indica ogni quanti secondi viene fatto il refresh delle uscite
		/// </summary>
		public const int SecondiRefreshUscite = 5;

		/// <summary>
		/// rappresentazione dell' interfaccia alle varie operazioni di accesso ai database, locale  ed onlinerepository
		/// </summary>
		public static IUnitOfWork UnitOfWork { get; set; }

		/// <summary>
		/// è la classe che gestisce le informazioni dell' utente attualmente in esecuzione nell' app
		/// </summary>
		public static UtenteViewModel Utente { get; set; }

		/// <summary>
		/// Parametri esportati dalla piattaforma
		/// </summary>
		public static ParametriApp ParametriApp { get; set; }

		/// <summary>
		/// è un callback per mandare messaggi a Splash Screen
		/// </summary>
		public static SplashScreenViewModelBase SplashScreenViewModel { get; set; }

		/// <summary>
		/// contiene le informazioni sull' accesso online all' applicazione
		/// </summary>
		public static string AccessToken { get; private set; } = null;

		/// <summary>
		/// contiene le informazioni sul refresh token
		/// </summary>
		public static string RefreshToken { get; private set; } = null;

		/// <summary>
		/// serve per accedere alle risorse localizzate
		/// </summary>
		public static IResourceManager ResourceManager { get; set; }

	}
}
