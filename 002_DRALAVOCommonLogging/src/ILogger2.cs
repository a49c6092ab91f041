namespace DRALAVO.Common.Logging
{
    /// <summary>
    /// Extended the basic logging interface with more extensive logging features.
    /// </summary>
    public interface ILogger2 : ILogger
    {
        /// <summary>
        /// Check to see if debug is enabled in this logger
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Check to see if info is enabled in this logger
        /// </summary>
        bool IsInfoEnabled { get; }

        /// <summary>
        /// Check to see if warn is enabled in this logger
        /// </summary>
        bool IsWarnEnabled { get; }

        /// <summary>
        /// Check to see if error is enabled in this logger
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// Logs the given <paramref cref="message"/> as an ERROR priority with optional formatting.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="args">The arguments for string format. Can be null.</param>
        void ErrorFormat(string message, params object[] args);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as an WARN priority with optional formatting.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="args">The arguments for string format. Can be null.</param>
        void WarnFormat(string message, params object[] args);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as an INFO priority with optional formatting.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="args">The arguments for string format. Can be null.</param>
        void InfoFormat(string message, params object[] args);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as a DEBUG priority with optional formatting.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="args">The arguments for string format. Can be null.</param>
        void DebugFormat(string message, params object[] args);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as an ERROR priority.
        /// </summary>
        /// <param name="message">The message to log.</param>
        void Error(string message);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as a WARN priority.
        /// </summary>
        /// <param name="message">The message to log.</param>
        void Warn(string message);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as an INFO priority.
        /// </summary>
        /// <param name="message">The message to log.</param>
        void Info(string message);

        /// <summary>
        /// Logs the given <paramref cref="message"/> as a DEBUG priority.
        /// </summary>
        /// <param name="message">The message to log.</param>
        void Debug(string message);
    }
}
