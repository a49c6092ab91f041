/*
 * Adds a substring test that takes a chosen StringComparison; an empty toCheck counts as found.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System;

    public static class Extensions
    {
        public static bool Contains(this string src, string toCheck, StringComparison comp)
        {
            return src.IndexOf(toCheck, comp) >= 0;
        }
    }
}
