using System.Globalization;
using GarveLor.Services;

namespace GarveLor.Droid
{
    /// <summary>
    /// The culture of the phone's language setting.
    /// </summary>
    public class Localize_Droid : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return new CultureInfo(Java.Util.Locale.Default.ToString().Replace("_", "-"));
        }
    }
}
