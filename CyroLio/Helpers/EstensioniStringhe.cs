/*
 * Splits camel-case text into words, e.g. "HTMLParser" becomes "HTML Parser" and "camelCase"
 * becomes "camel Case".
 */
using System;
using System.Text.RegularExpressions;

namespace CyroLio.Helpers
{
    public static class EstensioniStringhe
    {
        public static string SplitCamelCase(this string str)
        {
            return Regex.Replace(Regex.Replace(str, "(\\P{Ll})(\\P{Ll}\\p{Ll})", "$1 $2"), "(\\p{Ll})(\\P{Ll})", "$1 $2");
        }
    }
}
