using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase {
	/// <summary>
	/// è la base per la visuale di impostazioni dell' utente
	/// </summary>
	public abstract class ImpostazioniUtenteViewModelBase : ViewModelBase {
		/// <summary>
		/// Salva is built with keepTargetAlive false. Reading the app version is best effort: any
		/// failure leaves the default "PSS".
		/// </summary>
		protected ImpostazioniUtenteViewModelBase() {
			Salva = new RelayCommand(ExeSalva, false);
            try {
				var infTelefono = CostantiApp.UnitOfWork.ProviderDevice.GetTokenPiattaforma();
				if (infTelefono != null && !String.IsNullOrEmpty(infTelefono.CodiceVersioneApp)) VersioneApp = infTelefono.CodiceVersioneApp; 

			} catch(Exception) { }
		}

		/// <summary>
		/// indica se attivare o meno il gps per rilevare la posizione sul server
		/// </summary>
		public Boolean AttivaGps {
			// The setting stores the inverse (BloccoGps), so true here means location is not
			// blocked.
			get => !CostantiApp.Utente.GetImpostazioni().BloccoGps;
			set {
				// Equal stored flag and value means the inverted state already matches, so nothing
				// changes and no notification is raised.
				if (CostantiApp.Utente.GetImpostazioni().BloccoGps != value) return;
				CostantiApp.Utente.GetImpostazioni().BloccoGps = !value;
				RaisePropertyChanged();
			}
		}

		public String VersioneApp { get; set; } = "PSS";

		/// <summary>
		/// indica se filtrare o meno gli allarmi nelle notifiche
		/// </summary>
		public Boolean FiltraAllami {
			// Stored flag is inverted: returns true when AllarmiFiltrati is false. The same
			// inversion and early-return rule holds for the other filter properties.
			get => !CostantiApp.Utente.GetImpostazioni().AllarmiFiltrati;
			set {
				if (CostantiApp.Utente.GetImpostazioni().AllarmiFiltrati != value) return;
				CostantiApp.Utente.GetImpostazioni().AllarmiFiltrati = !value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// indica se filtrare o meno i ripristini nelle notifiche
		/// </summary>
		public Boolean FiltraRipristini {
			get => !CostantiApp.Utente.GetImpostazioni().RipristiniFiltrati;
			set {
				if (CostantiApp.Utente.GetImpostazioni().RipristiniFiltrati != value) return;
				CostantiApp.Utente.GetImpostazioni().RipristiniFiltrati = !value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// indica se filtrare o meno gli inserimenti nelle notifiche
		/// </summary>
		public Boolean FiltraInserimenti {
			get => !CostantiApp.Utente.GetImpostazioni().InserimentiFiltrati;
			set {
				if (CostantiApp.Utente.GetImpostazioni().InserimentiFiltrati != value) return;
				CostantiApp.Utente.GetImpostazioni().InserimentiFiltrati = !value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// indica se filtrare o meno i test periodici nelle notifiche
		/// </summary>
		public Boolean FiltraPeriodici {
			get => !CostantiApp.Utente.GetImpostazioni().TestPeriodiciFiltrati;
			set {
				if (CostantiApp.Utente.GetImpostazioni().TestPeriodiciFiltrati != value) return;
				CostantiApp.Utente.GetImpostazioni().TestPeriodiciFiltrati = !value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// è il comando per andare a salvare le impostazioni fatte
		/// </summary>
		public ICommand Salva { get; set; }

		/// <summary>
		/// Settings are only changed in memory by the properties above; they reach local storage
		/// only here. async void: an exception thrown here is not observed by the command.
		/// </summary>
		private async void ExeSalva() {
			CostantiApp.UnitOfWork.ProviderLocale.SetFiltraggio(CostantiApp.Utente.GetImpostazioni());
			await MostraMessaggio(CostantiApp.ResourceManager.GetString("TitoloMessaggio_Ottimo"), CostantiApp.ResourceManager.GetString("Messaggio_SalvataggioCompletato"));
		}

		protected abstract Task MostraMessaggio(String titolo, String testo);
	}
}
