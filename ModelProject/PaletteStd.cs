/*
 * Exposes named colours as six-digit hex strings with no leading #, shared through static readonly
 * fields. SensoreEsportato.Colore returns these values, so callers compare or render the plain
 * strings.
 */
using System.Xml.Serialization;

namespace ModelProject
{
    public static class PaletteStd
    {
        public static readonly string Green = "4caf50";
        public static readonly string Red = "f44336";
        public static readonly string Orange = "ff9800";
        public static readonly string Gray = "9e9e9e";
        /// <summary>
        /// Holds the same string as LightBlue, so an equality check cannot tell Teal and LightBlue
        /// apart.
        /// </summary>
        public static readonly string Teal = "03a9f4";
        public static readonly string Pink = "e91e63";
        public static readonly string Purple = "9c27b0";
        public static readonly string DarkRed = "d32f2f";
        public static readonly string Yellow = "ffeb3b";
        public static readonly string DarkYellow = "ffb300";
        public static readonly string LightGreen = "8bc34a";
        public static readonly string Blue = "01579b";
        public static readonly string LightBlue = "03a9f4";
        public static readonly string DarkerGray = "616161";
        public static readonly string LightGray = "e0e0e0";
        public static readonly string Brown = "795548";
        public static readonly string White = "ffffff";
        public static readonly string Black = "000000";
    }
}
