/*
 * Exposes one client record to a view as read-only properties, plus two commands whose actions
 * derived classes supply. Every property reads the stored record each time it is asked for, so no
 * change notification is raised and the record must not be null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using ColorConverters;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ModelProject;

namespace CyroLio.ViewModelsBase.Clienti
{
    public abstract class ClienteViewModelBase : ViewModelBase
    {
        private readonly ClienteEsportato Cliente;

        protected ClienteViewModelBase(ClienteEsportato cliente)
        {
            Cliente = cliente;
            // The lambda starts ExeApriNavigatore and discards its Task, so the command does not
            // wait for navigation to finish.
            ApriNavigatore = new RelayCommand(() => { ExeApriNavigatore(); });
            VisualizzaContatti = new RelayCommand(ViewContatti);
        }

        public Guid Id => Cliente.Id;
        public string NomeCliente => Cliente.Nome;
        public string Nome => Cliente.NumeroNome;
        public string Indirizzo => Cliente.IndirizzoCompleto;
        public string Email => Cliente.Email;
        public string Telefono => Cliente.Telefono;
        public string Fax => Cliente.Fax;
        public string CodiceFiscale => Cliente.CodiceFiscale;
        public string PartitaIva => Cliente.PartitaIva;
        public string SitoWeb => Cliente.SitoWeb;
        public string Pec => Cliente.Pec;

        /// <summary>
        /// With no payment state, both this and ColoreStatoPagamento return null instead of
        /// throwing.
        /// </summary>
        public string StatoPagamento => Cliente.StatoPagamento?.Nome;
        public string ColoreStatoPagamento => Cliente.StatoPagamento?.Colore;

        public double? Latitudine => Cliente.Latitudine;
        public double? Longitudine => Cliente.Longitudine;

        public string LinkColor => MaterialColors.Blue;

        public ICommand ApriNavigatore { get; }
        public ICommand VisualizzaContatti { get; }

        protected abstract Task ExeApriNavigatore();
        public abstract void ViewContatti();
    }

}
