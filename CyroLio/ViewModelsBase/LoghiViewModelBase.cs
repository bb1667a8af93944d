/*
 * Lets the user replace the company icon. The constructor builds the remote icon URL from the
 * online context. The pick command loads image bytes into a pending buffer and shows the chosen
 * file as a preview. The save command uploads that buffer and switches the preview back to the
 * URL. The pending buffer decides whether saving is enabled; derived classes supply the picker,
 * the dialog and the texts.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CyroLio.ViewModelsBase {
	/// <summary>
	/// contiene i dati da presentare nel riepilogo dei loghi
	/// </summary>
	public abstract class LoghiViewModelBase : ViewModelBase {
		protected LoghiViewModelBase(Boolean ssl) {
			_iconaTemp = null;
			PercorsoIcona = _urlIcona = (ssl ? "https://" : "http://") + CostantiApp.UnitOfWork.ContestoOnline.DatiAzienda?.IconaAzienda;
			RaisePropertyChanged(()=>PercorsoIcona);
		}

		private String _percorsoIcona;

		/// <summary>
		/// contiene il percorso nel disco per l' icona
		/// </summary>
		public String PercorsoIcona { get => _percorsoIcona; set { _percorsoIcona = value; RaisePropertyChanged(); } }
		private Byte[] _iconaTemp;
		private String _urlIcona;

		/// <summary>
		/// comando per andare ad aggiornare le immagini
		/// </summary>
		public ICommand UpdateIcona => new RelayCommand(ExeUpdateIcona, false);

		private async void ExeUpdateIcona() {
			var (fileName, image) = await ChooseImage();
			// A cancelled or empty choice keeps any earlier pending image and preview.
			if (image == null || image.Length == 0) return;
			_iconaTemp = image;
			PercorsoIcona = fileName;
			RaisePropertyChanged(()=>PercorsoIcona);
			// Salva builds a new RelayCommand on each read, so this notification makes bindings
			// fetch one whose CanExecute sees the new buffer.
			RaisePropertyChanged(()=>Salva);
		}

		/// <summary>
		/// comando per andare a salvare le immagini nell' azienda
		/// </summary>
		public ICommand Salva => new RelayCommand(ExeSalva, ()=> _iconaTemp != null && _iconaTemp.Length > 0, false);

		private async void ExeSalva() {
			// Only the exact reply "OK" counts as success; any other reply keeps the pending
			// bytes, so the user can retry.
			if (await CostantiApp.UnitOfWork.ContestoOnline.RepositoryAziende.UpdateLoghi(_iconaTemp, null) == "OK") {
				_iconaTemp = null;
				PercorsoIcona = _urlIcona;
				RaisePropertyChanged(()=>PercorsoIcona);
				RaisePropertyChanged(()=>Salva);
				await MostraMessaggio(TitoloOttimo, MessaggioSalvataggioRiuscito);
			} else {
				await MostraMessaggio(TitoloErrore,MessaggioErroreGenerico);
			}
		}

		protected abstract Task<(String FileName, Byte[] Image)> ChooseImage();

		protected abstract Task MostraMessaggio(String titolo,String testo);

		protected abstract String TitoloOttimo { get; }

		protected abstract String TitoloErrore { get; }

		protected abstract String MessaggioErroreGenerico { get; }

		protected abstract String MessaggioSalvataggioRiuscito { get; }

	}
}
