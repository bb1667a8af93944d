/*
 * Supplies the app-specific parts of ParserComandiBase. It has a factory that builds
 * ComandoViewModel instances tied to the page given to the constructor, and it converts image
 * paths through App.ConvertImage.
 */
using Xamarin.Forms;
using CyroLio.Helpers;
using CyroLio.ViewModelsBase.Centrali.Comandi;
using System;
using System.Collections.Generic;
using GarveLor.ViewModels.Centrali.Comandi;

namespace GarveLor.Helpers
{
    public class ParserComandi : ParserComandiBase
    {
        /// <summary>
        /// Every command view model this parser creates receives this page.
        /// </summary>
        private readonly Page _pagina;

        public ParserComandi(Page pagina)
        {
            _pagina = pagina;
        }

        protected override ComandoViewModelBase GeneraComandoViewModel(Guid idCentrale,
            string nome = null,
            List<ComandoViewModelBase> lista = null,
            int chiave1 = 0,
            string chiave2 = null)
        {
            // A null list is replaced by a new empty list on each call, so Comandi is never null
            // and commands built without a list never share one.
            var listaComandi = lista ?? new List<ComandoViewModelBase>();

            return new ComandoViewModel(idCentrale)
            {
                Nome = nome,
                Comandi = listaComandi,
                Chiave1 = chiave1,
                Chiave2 = chiave2,
                Page = _pagina
            };
        }

        protected override string ConvertImage(string percorso, string immagine)
        {
            return App.ConvertImage(percorso, immagine);
        }

        protected ImageSource ConvertToImage(string percorso, string immagine)
        {
            // Wraps the converted path in a file-based ImageSource.
            return ImageSource.FromFile(ConvertImage(percorso, immagine));
        }
    }
}
