/*
 * Converts push-notification kinds to short string prefixes and back. ToPrefixString maps six
 * kinds to their private constants. TryGetNotificaPushEnumFromPrefix reverses that mapping using
 * the same constants, so the two stay consistent as long as both switches list the same pairs.
 */
namespace JalleNix
{
    public static class TipoNotificaPushExtensions
    {
        private const string PREFIX_EVENTO = "EVE";
        private const string PREFIX_CENTRALE = "CENT";
        private const string PREFIX_TICKET = "TIC";
        private const string PREFIX_INTERVENTO = "INT";
        private const string PREFIX_PERMESSO_OP = "PERMOP";
        private const string PREFIX_PIANIFICA_OP = "PLANOP";

        /// <summary>
        /// Collega shares PianificaOperatore's value and so yields PLANOP. Perimetrale, Sconosciuto
        /// and any unnamed cast value fall through to string.Empty.
        /// </summary>
        public static string ToPrefixString(this TipoNotificaPush tipoNotifica)
        {
            switch (tipoNotifica)
            {
                case TipoNotificaPush.Evento:
                    return PREFIX_EVENTO;
                case TipoNotificaPush.Centrale:
                    return PREFIX_CENTRALE;

                case TipoNotificaPush.Ticket:
                    return PREFIX_TICKET;

                case TipoNotificaPush.Intervento:
                    return PREFIX_INTERVENTO;

                case TipoNotificaPush.PermessoOperatore:
                    return PREFIX_PERMESSO_OP;

                case TipoNotificaPush.PianificaOperatore:
                    return PREFIX_PIANIFICA_OP;
            }

            return string.Empty;
        }
        /// <summary>
        /// Matching is exact and case-sensitive, and null or unknown strings reach default and give
        /// Sconosciuto. Perimetrale therefore does not survive a round trip through ToPrefixString
        /// and comes back as Sconosciuto.
        /// </summary>
        public static TipoNotificaPush TryGetNotificaPushEnumFromPrefix(this string prefix)
        {
            switch (prefix)
            {
                case PREFIX_EVENTO:
                    return TipoNotificaPush.Evento;

                case PREFIX_CENTRALE:
                    return TipoNotificaPush.Centrale;

                case PREFIX_TICKET:
                    return TipoNotificaPush.Ticket;

                case PREFIX_INTERVENTO:
                    return TipoNotificaPush.Intervento;

                case PREFIX_PERMESSO_OP:
                    return TipoNotificaPush.PermessoOperatore;

                case PREFIX_PIANIFICA_OP:
                    return TipoNotificaPush.PianificaOperatore;

                default:
                    return TipoNotificaPush.Sconosciuto;
            }
        }
    }
}
