using System;
using System.Collections.Generic;
using System.Reflection;

namespace DRALAVO.Common.Logging
{
    /// <summary>
    /// Creates the loggers; only the type-only overload caches its instances, the other overloads
    /// build a new Logger on every call.
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// Contains a list of <see cref="Logger"/>s.
        /// </summary>
        private static readonly IDictionary<string, Logger> loggers = new Dictionary<string, Logger>();

        /// <summary>
        /// Used for synchronization.
        /// </summary>
        private static readonly object syncLock = new object();

        /// <summary>
        /// Gets a logger of the given <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The type of the logger.</param>
        /// <returns>The specified logger.</returns>
        public static ILogger2 GetLogger(Type type)
        {
            return LogManager.GetLoggerFromType(type);
        }

        /// <summary>
        /// Gets a logger of the given <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The type of the logger.</param>
        /// <param name="assm">The <see cref="Assembly">assembly</see> of the logger.</param>
        /// <returns>The specified logger.</returns>
        public static ILogger2 GetLogger(Type type, Assembly assm)
        {
            // Not cached, and no configuration file is searched for.
            return new Logger(type, assm);
        }

        /// <summary>
        /// Gets a logger of the given type that is watching a given configuration file.
        /// </summary>
        /// <param name="type">The type of the logger.</param>
        /// <param name="configurationFile">The configuration file.</param>
        /// <returns>The specified logger.</returns>
        public static ILogger2 GetLogger(Type type, string configurationFile)
        {
            // The configuration file is watched; every call reconfigures log4net and returns a new
            // instance.
            return new Logger(type, configurationFile, true);
        }

        /// <summary>
        /// Gets a logger of the given type that is watching a given configuration file and has the option to "watch" for configuration file updates.
        /// </summary>
        /// <param name="type">The type of the logger.</param>
        /// <param name="configurationFile">The configuration file.</param>
        /// <param name="watch">if set to <c>true</c> the logger should be able to "watch" for configuration file updates; otherwise <c>false</c>.</param>
        /// <returns>The specified logger.</returns>
        public static ILogger2 GetLogger(Type type, string configurationFile, bool watch)
        {
            return new Logger(type, configurationFile, watch);
        }

        private static Logger GetLoggerFromType(Type type)
        {
            // The lock keeps two threads from both building a Logger and both adding the same key,
            // which would throw.
            lock (syncLock)
            {
                // Keyed by the full type name, so types with equal names in different namespaces
                // each get their own logger.
                if (loggers.ContainsKey(type.FullName))
                {
                    return loggers[type.FullName];
                }

                // The first logger built may search for and load configuration files, so this runs
                // while the lock is held.
                var logger = new Logger(type);

                loggers.Add(type.FullName, logger);

                return logger;
            }
        }

    }
}
