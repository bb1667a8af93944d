/*
 * Exposes one operator permission read-only for display. It passes the permission's fields through
 * and adds two derived values: Stringa, which joins the type's text and the title, and
 * IsConfermato.
 */
using GalaSoft.MvvmLight;
using ModelProject;
using JalleNix;
using System;
using CyroLio.Helpers;

namespace CyroLio.ViewModelsBase.Permessi
{
    public abstract class PermessoOperatoreViewModelBase : ViewModelBase
    {
        private PermessoOperatoreEsportato _permesso;

        protected PermessoOperatoreViewModelBase(PermessoOperatoreEsportato permesso)
        {
            _permesso = permesso;
        }

        public Guid IdPermessoOperatore => _permesso.IdPermessoOperatore;
        public string Titolo => _permesso.Titolo;
        public string Descrizione => _permesso.Descrizione;
        /// <summary>
        /// The text StringGetter gives for the type, a bullet separator, then Titolo.
        /// </summary>
        public string Stringa => StringGetter.GetString(_permesso.EnumTipoPermesso) + " • " + Titolo;
        public DateTime? DataRichiesta => _permesso.DataRichiesta;
        public DateTime? DataConfermaPermesso => _permesso.DataConfermaPermesso;
        public TipoPermessoOperatore EnumTipoPermesso => _permesso.EnumTipoPermesso;
        public string RangeInizioFine => _permesso.RangeInizioFine;

        /// <summary>
        /// True as soon as a confirmation date exists.
        /// </summary>
        public bool IsConfermato => DataConfermaPermesso != null;
    }
}
