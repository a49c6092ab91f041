using System;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    /// <summary>
    /// Checks that throw with a formatted message.
    /// </summary>
    public static class ErrorUtilities
    {
        /// <summary>
        /// Throws an <see cref="InvalidOperationException"/> when the condition is false.
        /// </summary>
        public static void VerifyThrow(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                throw new InvalidOperationException(Format(format, args));
            }
        }

        /// <summary>
        /// Throws an <see cref="InvalidOperationException"/>, its message the named resource, when
        /// the condition is true.
        /// </summary>
        public static void VerifyThrowInvalidOperation(bool condition, string resourceName, params object[] args)
        {
            if (condition)
            {
                throw new InvalidOperationException(Format(AssemblyResources.GetString(resourceName), args));
            }
        }

        private static string Format(string format, object[] args)
        {
            return args == null ? format : string.Format(format, args);
        }
    }
}
