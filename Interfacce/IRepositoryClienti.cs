/*
 * Defines client lookups: the client list, optionally in elencoShrink form, a single client by
 * Guid, and that client's contacts.
 */
using ModelProject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryClienti
    {
        #region Metodi get clienti
        Task<List<ClienteEsportato>> GetClienti(bool elencoShrink = false);
        Task<ClienteEsportato> GetCliente(Guid idCliente);
        Task<List<ContattoEsportato>> GetContattiCliente(Guid idCliente);
        #endregion  Metodi get clienti
    }
}
