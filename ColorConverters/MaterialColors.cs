/*
 * Holds named hex colour strings in #rrggbb form that ColorGetter returns for states and
 * priorities.
 */
namespace ColorConverters
{
    public static class MaterialColors
    {
        /// <summary>
        /// These are public static fields rather than constants, and GetColor reads them on each
        /// call, so any reassignment changes the colours it returns from then on.
        /// </summary>
        public static string Red = "#f44336";
        public static string DarkRed = "#ff8b00";
        public static string Orange = "#ff9800";
        public static string Yellow = "#ffeb3b";
        public static string DarkYellow = "#ffb300";
        public static string Green = "#4caf50";
        public static string LightGreen = "#8bc34a";
        public static string Blue = "#01579b";
        public static string LightBlue = "#03a9f4";
        public static string Pink = "#e91e63";
        public static string Purple = "#9c27b0";
        public static string Gray = "#9e9e9e";
        public static string DarkerGray = "#616161";
        public static string LightGray = "#e0e0e0";
        public static string Brown = "#795548";
        public static string White = "#ffffff";
        public static string Black = "#000000";
    }
}
