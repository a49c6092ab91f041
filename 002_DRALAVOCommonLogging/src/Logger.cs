using log4net.Config;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace DRALAVO.Common.Logging
{
    /// <summary>
    /// A 10.3 General purpose logger. Encapsulates a log4net logger.
    /// </summary>
    internal class Logger : ILogger2
    {
        /// <summary>
        /// The log4net logger object
        /// </summary>
        protected readonly log4net.ILog log;

        #region Constructors

        public Logger(Type type)
        {
            // We load the specified logger
            this.log = log4net.LogManager.GetLogger(type);

            // Runs before any configuration is loaded, so a %property{Version} in the layout or
            // file name resolves on the first load.
            SetExecutingAssemblyVersion();

            // If there's no logger yet related to the type, we try to load it from files
            if (this.log.IsErrorEnabled) {
                // Error level being enabled is taken as the sign that log4net is already
                // configured, so the file search below is skipped.
                return;
            }

            // First, we try a config file that is related to the project
            if (!InitializeFromFile("DRALAVO.Common.Logging.config", type.Assembly))
            {
                // If we did not find a config file, we try the .xml variant
                InitializeFromFile("DRALAVO.Common.Logging.xml", type.Assembly);
            }

            // Reload the correct logger
            this.log = log4net.LogManager.GetLogger(type);
        }

        public Logger(Type type, Assembly assm)
        {
            // We load the specified logger
            this.log = log4net.LogManager.GetLogger(assm, type);

            // No configuration file is looked up here; the logger works only with whatever
            // repository the given assembly already has.
            SetExecutingAssemblyVersion();
        }

        public Logger(Type type, string configurationFile, bool watch)
        {
            // We load the specified logger
            this.log = log4net.LogManager.GetLogger(type);

            SetExecutingAssemblyVersion();

            // Then, we load the given configuration file
            if (watch)
            {
                // Placeholders in the configuration path are expanded first, so "$data\\x.config"
                // reads from the data root.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(PathsInternal.GetLocalPath(configurationFile)));
            }
            else
            {
                XmlConfigurator.Configure(new FileInfo(PathsInternal.GetLocalPath(configurationFile)));
            }
        }

        #endregion Constructors

        #region ILogger

        public bool IsDebugEnabled { get { return IsLogLevel(LogLevel.Debug); } }

        public bool IsInfoEnabled { get { return IsLogLevel(LogLevel.Info); } }

        public bool IsWarnEnabled { get { return IsLogLevel(LogLevel.Warn); } }

        public bool IsErrorEnabled { get { return IsLogLevel(LogLevel.Error); } }
        
        public void LogException(Exception ex)
        {
            // Logged at error level no matter which level the failing call used.
            this.log.Error(ex.Message, ex);
        }

        public void Enter(string methodName)
        {
            this.LogFormat("Enter - {0}", methodName, LogLevel.Debug);
        }

        public void Exit(string methodName)
        {
            this.LogFormat("Exit - {0}", methodName, LogLevel.Debug);
        }

        public void Log(string message, LogLevel level)
        {
            this.LogFormat("{0}", message, level);
        }

        public void LogFormat(string message, object arg, LogLevel level)
        {
            object[] args = new object[] { arg };
            this.LogFormat(message, args, level);
        }

        public void LogFormat(string message, object arg1, object arg2, LogLevel level)
        {
            object[] args = new object[] { arg1, arg2 };
            this.LogFormat(message, args, level);
        }

        public void LogFormat(string message, object arg1, object arg2, object arg3, LogLevel level)
        {
            object[] args = new object[] { arg1, arg2, arg3 };
            this.LogFormat(message, args, level);
        }

        public void LogFormat(string message, object[] args, LogLevel level)
        {
            try
            {
                // A level outside the four known values falls through and nothing is logged.
                switch (level)
                {
                    case LogLevel.Debug:
                        this.log.DebugFormat(message, args);
                        break;
                    case LogLevel.Info:
                        this.log.InfoFormat(message, args);
                        break;
                    case LogLevel.Warn:
                        this.log.WarnFormat(message, args);
                        break;
                    case LogLevel.Error:
                        this.log.ErrorFormat(message, args);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A bad format string or a throwing argument ToString ends up here; the exception
                // is logged at error level instead of reaching the caller.
                LogException(ex);
            }
        }

        #endregion ILogger

        #region ILogger2 Members

        public void ErrorFormat(string message, params object[] args)
        {
            this.LogFormat(message, args, LogLevel.Error);
        }

        public void WarnFormat(string message, params object[] args)
        {
            this.LogFormat(message, args, LogLevel.Warn);
        }

        public void InfoFormat(string message, params object[] args)
        {
            this.LogFormat(message, args, LogLevel.Info);
        }

        public void DebugFormat(string message, params object[] args)
        {
            this.LogFormat(message, args, LogLevel.Debug);
        }

        public void Error(string message)
        {
            this.Log(message, LogLevel.Error);
        }

        public void Warn(string message)
        {
            this.Log(message, LogLevel.Warn);
        }

        public void Info(string message)
        {
            this.Log(message, LogLevel.Info);
        }

        public void Debug(string message)
        {
            this.Log(message, LogLevel.Debug);
        }

        #endregion 

        #region Helper methods

        /// <summary>
        /// Determines whether the logger supports the specified log level.
        /// </summary>
        /// <param name="level">One of the <see cref="LogLevel"/> values.</param>
        /// <returns><c>true</c> if the logger supports the specified level; <c>false</c> otherwise.</returns>
        public bool IsLogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug:
                    return this.log.IsDebugEnabled;

                case LogLevel.Error:
                    return this.log.IsErrorEnabled;

                case LogLevel.Info:
                    return this.log.IsInfoEnabled;

                case LogLevel.Warn:
                    return this.log.IsWarnEnabled;

                // Any value outside the four known levels counts as disabled.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tries to load the configuration given a specific filename, look for it in various locations
        /// {CommonApplicationData}\MIMS\Logging\DRALAVO.Common
        /// {Executing Assembly Directory}
        /// {AppDomain Base Directory}
        /// {Calling Assembly Directory}
        /// </summary>
        /// <param name="filename">Filename of the configuration.</param>
        /// <param name="callingAssembly">The assembly of the type the logger is for.</param>
        /// <returns><c>true</c> if the log file could be located and loaded; otherwise <c>false</c>.</returns>
        private static bool InitializeFromFile(string filename, Assembly callingAssembly)
        {
            // First location, explicit ProgramData folder
            string filepath = GetGlobalLoggingConfigurationFilename(filename);

            // Each step below only runs while no earlier candidate exists, so the first existing
            // file wins.
            if (!File.Exists(filepath))
            {
                // Second location, same folder as the executing assembly
                filepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), filename);
            }

            if (!File.Exists(filepath))
            {
                // Third location, current {AppDomain Base Directory}
                filepath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, filename);
            }

            // Looks in the same folder as the second step, so it finds nothing new.
            if (!File.Exists(filepath))
            {
                // Fourth location, same folder as the executing assembly
                filepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), filename);
            }

            if (!File.Exists(filepath))
            {
                // Fifth location, same folder as the calling assembly
                filepath = Path.Combine(Path.GetDirectoryName(callingAssembly.Location), filename);
            }

            var fileInfo = new FileInfo(filepath);
            if (fileInfo.Exists)
            {
                // Watches the file, so later edits reconfigure every logger without a restart.
                XmlConfigurator.ConfigureAndWatch(fileInfo);
                return true;
            }

            return false;
        }
        

        /// <summary>
        /// Gets the global logging configuration filename.
        /// </summary>
        /// <param name="filename">Filename of the configuration.</param>
        /// <returns></returns>
        private static string GetGlobalLoggingConfigurationFilename(string filename)
        {
            // For example "DRALAVO.Common.Logging.config" becomes
            // "{CommonApplicationData}\\MIMS\\Logging\\DRALAVO.Common\\DRALAVO.Common.Logging.config".
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                string.Format(@"MIMS\Logging\DRALAVO.Common\{0}", filename));
        }

        ///<summary>
        ///Sets the log4net Global context for version allow dynamic re-configuration.
        ///Logger and/or appender definitions will be collapsed with this value.
        /// Adds Version = the file version of the executing assembly
        /// if not already set to the property Version of the <see cref="log4net.GlobalContext.Properties">log4net.GlobalContext.Properties</see> dictionary.
        ///</summary>
        private static void SetExecutingAssemblyVersion()
        {
            // Once set, the value stays for the whole process; later loggers never overwrite it.
            if (log4net.GlobalContext.Properties["Version"] != null)
                return;

            var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // The file version of this logging assembly, not of the host application.
            log4net.GlobalContext.Properties["Version"] = versionInfo.FileVersion;
        }


        #endregion Helper methods
    }
}
