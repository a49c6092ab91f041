using System.Reflection;
using System.Resources;
using System.Globalization;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public static class AssemblyResources
    {
        /// <summary>
        /// The base name must match this assembly's default namespace plus the strings.resx name,
        /// or lookups throw MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager Core = new ResourceManager("DRALAVO.Mims.Office.Configuration.Core.strings", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Gets the main resource manager of this library.
        /// </summary>
        public static ResourceManager CoreResources => Core;

        /// <summary>
        /// Ease-of-use helper method to get a string from the strings.resx resources
        /// </summary>
        /// <param name="name">The name of the resource to retrieve.</param>
        public static string GetString(string name)
        {
            // Falls back to neutral resources; an unknown name yields null, which the check below
            // handles.
            var result = Core.GetString(name, CultureInfo.CurrentUICulture);
            ErrorUtilities.VerifyThrow(result != null, "Missing resource '{0}'", name);
            return result;
        }
    }
}
