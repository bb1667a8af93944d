/*
 * Turns enum values into display text by building a resource key from a fixed prefix and the
 * value's underlying integer, then reading that key from the shared CostantiApp.ResourceManager.
 * Each overload handles one enum type and differs from the others only in its prefix, so keys
 * depend on numeric values: renumbering an enum member changes its key, while renaming it does
 * not.
 */
using System;
using TicketEnumerazioni;

namespace CyroLio.Helpers
{
    public class StringGetter
    {
        public static string GetString(StatoTicket stato)
        {
            // For a StatoTicket whose integer value is 3 the key is "EnumStatoTicket_3", so the
            // resources need one entry for each value.
            string sKey = String.Format("EnumStatoTicket_{0}", (int)stato);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        public static string GetString(StatoIntervento stato)
        {
            string sKey = String.Format("EnumStatoIntervento_{0}", (int)stato);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        /// <summary>
        /// The type name already begins with Enum, so the prefix does not double it, and keys look
        /// like "EnumPriorita_1".
        /// </summary>
        public static string GetString(EnumPriorita priorita)
        {
            string sKey = String.Format("EnumPriorita_{0}", (int)priorita);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        /// <summary>
        /// Prefix omits the JalleNix qualifier; resource keys must follow it, e.g.
        /// "EnumTipoPermessoOperatore_2".
        /// </summary>
        public static string GetString(JalleNix.TipoPermessoOperatore tipoPermesso)
        {
            string sKey = String.Format("EnumTipoPermessoOperatore_{0}", (int)tipoPermesso);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        public static string GetString(JalleNix.TipoMetodologiaSvolgimento tipoMetodologiaSvolgimento)
        {
            string sKey = String.Format("EnumTipoMetodologiaSvolgimento_{0}", (int)tipoMetodologiaSvolgimento);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        public static string GetString(EnumVisibilita visibilita)
        {
            string sKey = String.Format("EnumVisibilita_{0}", (int)visibilita);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        public static string GetString(StatoImpiantoIntervento statoImpianto)
        {
            string sKey = String.Format("EnumStatoImpiantoIntervento_{0}", (int)statoImpianto);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        public static string GetString(CalcolaDistanza tipoDistanza)
        {
            // An integer cast to CalcolaDistanza that has no named member still yields a key, such
            // as "EnumCalcolaDistanza_99".
            string sKey = String.Format("EnumCalcolaDistanza_{0}", (int)tipoDistanza);
            return CostantiApp.ResourceManager.GetString(sKey);
        }

        public static string GetString(JalleNix.TipoAlimentazioneVeicolo tipoAlimentazione)
        {
            string sKey = String.Format("EnumTipoAlimentazioneVeicolo_{0}", (int)tipoAlimentazione);
            return CostantiApp.ResourceManager.GetString(sKey);
        }
    }
}
