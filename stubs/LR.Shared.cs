// Stand-in for the maker's LR.Shared library: Localizer, serving the program's Strings resource.
using System.Resources;

namespace LR.Shared
{
    /// <summary>
    /// Gives the strings of the Strings resource in the current UI culture.
    /// </summary>
    public class Localizer
    {
        private static ResourceManager m_resources = new ResourceManager(
            typeof(Localizer).Assembly.GetName().Name + ".Strings", typeof(Localizer).Assembly);

        public static string GetString(string name) {
            return m_resources.GetString(name);
        }
    }
}
