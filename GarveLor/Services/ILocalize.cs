/*
 * Contract for obtaining the CultureInfo that localization should currently use.
 */
using System.Globalization;

namespace GarveLor.Services
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
