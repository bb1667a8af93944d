/*
 * Pairs an enum value with display text, and ToString returns that text so bound lists show it.
 */
using System;

namespace CyroLio.Helpers
{
    public class EnumViewModel<T> where T : Enum
    {
        public T Id { get; }
        public string Stringa { get; }

        public EnumViewModel(T id, string stringa)
        {
            Id = id;
            Stringa = stringa;
        }

        public override string ToString()
        {
            return Stringa;
        }
    }
}
