/*
 * Declares a view callback that scrolls to a given item, typed as object.
 */
using System;

namespace Interfacce
{
    public interface IViewScroll
    {
        void Scroll(Object item);
    }
}
