/*
 * Exposes one additional-information entry of an event for binding, reading every value from the
 * wrapped model and leaving the platform actions for opening or downloading to subclasses. Url
 * adds a subclass-provided suffix to the model address. The download and thumbnail addresses fall
 * back to a Url when their own value is null. ApriUrlNativamente first triggers the download, then
 * opens the link by kind: video, image or generic.
 */
using GalaSoft.MvvmLight;
using ModelProject;
using System;

namespace CyroLio.ViewModelsBase.Centrali.Eventi
{
    public abstract class InformazioniAggiuntiveEventoEsportatoViewModelBase : ViewModelBase
    {
        private readonly InformazioniAggiuntiveEventoEsportato _model;

        public abstract void ApriUrlGenerico(bool preferisciDownload = false);
        public abstract void ApriUrlImmagine();
        public abstract void ApriUrlVideo();
        public abstract void DownloadUrl();
        protected abstract string GetAdditionalUrlParameter();

        public InformazioniAggiuntiveEventoEsportatoViewModelBase(InformazioniAggiuntiveEventoEsportato model)
        {
            _model = model;
        }

        public DateTime? DataRiferimento
        {
            get { return _model.DataRiferimento; }
        }

        public string Titolo
        {
            get { return _model.Titolo; }
        }

        public string Descrizione
        {
            get { return _model.Descrizione; }
        }

        /// <summary>
        /// 0 = Link
        /// 1 = Immagine
        /// 2 = Video
        /// </summary>
        public int Tipo
        {
            get { return _model.Tipo; }
        }

        public string Url
        {
            // Computed on every read, so the subclass suffix is fetched again each time.
            get { return _model.Url + GetAdditionalUrlParameter(); }
        }

        public Guid IdRiferimentoAggiuntivo
        {
            get { return _model.IdRiferimentoAggiuntivo; }
        }

        public string NomeFileOriginale
        {
            get { return _model.NomeFileOriginale; }
        }

        public string UrlDownload
        {
            get
            {
                // This falls back to the raw model Url without the suffix, whereas UrlThb falls
                // back to the suffixed Url property.
                return _model.UrlDownload ?? _model.Url;
            }
        }

        public string UrlThb
        {
            get
            {
                if (_model.UrlThb == null)
                    return Url;
                return _model.UrlThb;
            }
        }

        public bool IsVideo { get { return Tipo == 2; } }
        public bool IsImage { get { return Tipo == 1; } }

        public void ApriUrlNativamente()
        {
            // DownloadUrl runs for every kind, before the kind-specific open. Any Tipo other than
            // 1 or 2, including 0, reaches ApriUrlGenerico with preferisciDownload left false.
            DownloadUrl();
            if (IsVideo)
            {
                ApriUrlVideo();
                return;
            }
            if (IsImage)
            {
                ApriUrlImmagine();
                return;
            }
            ApriUrlGenerico();
        }
    }
}
