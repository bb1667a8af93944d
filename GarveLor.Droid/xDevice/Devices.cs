namespace GarveLor.xDevice
{
    public static class Devices
    {
        /// <summary>
        /// The phone's model name, preceded by its maker unless the model already starts with it.
        /// </summary>
        public static string GetDeviceName()
        {
            string produttore = Android.OS.Build.Manufacturer;
            string modello = Android.OS.Build.Model;
            if (modello.ToLowerInvariant().StartsWith(produttore.ToLowerInvariant()))
            {
                return modello;
            }

            return produttore + " " + modello;
        }
    }
}
