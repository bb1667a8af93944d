/*
 * Defines vehicle operations: listing vehicles, taking one through a PrendiVeicolo command, and
 * ScaricaVeicolo, which takes no arguments.
 */
using ModelProject;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfacce
{
    public interface IRepositoryVeicoli
    {
        Task<List<VeicoloEsportato>> GetVeicoli();
        Task<string> PrendiVeicolo(ModelProject.Bidirezionalita.PrendiVeicolo command);
        Task<string> ScaricaVeicolo();
    }
}
