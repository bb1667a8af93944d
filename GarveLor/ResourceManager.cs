namespace GarveLor
{
    /// <summary>
    /// The strings CyroLio reads through CostantiApp.ResourceManager, taken from
    /// App.LocationDictionary in the app's culture.
    /// </summary>
    public class ResourceManager : CyroLio.IResourceManager
    {
        public string GetString(string key)
        {
            return App.GetString(key);
        }
    }
}
