/*
 * Declares a single lookup that returns the text stored under a string key.
 */
namespace CyroLio
{
    public interface IResourceManager
    {
        string GetString(string key);
    }
}
