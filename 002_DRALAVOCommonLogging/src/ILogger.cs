using System;

namespace DRALAVO.Common.Logging
{
    /// <summary>
    /// Defines the log levels we support
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// The order here also controls the order in which level checks are listed; numeric values
        /// are not compared anywhere in this library.
        /// </summary>
        Debug,
        Info,
        Warn,
        Error
    }

    /// <summary>
    /// Defines the basic logging interface for 10.3.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs a given <see cref="Exception">exception</see> with typically an ERROR priority level.
        /// </summary>
        /// <param name="ex">The exception.</param>
        void LogException(Exception ex);

        /// <summary>
        /// Logs that a function has been entered.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        void Enter(string methodName);

        /// <summary>
        /// Logs that a function has been exited.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        void Exit(string methodName);

        /// <summary>
        /// Logs the given message with the given priority.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The log level of the message.</param>
        void Log(string message, LogLevel level);

        /// <summary>
        /// Logs the given formatted message with the given priority.
        /// </summary>
        /// <param name="message">The format string message.</param>
        /// <param name="arg">The formatted message argument.</param>
        /// <param name="level">The log level of the message.</param>
        void LogFormat(string message, object arg, LogLevel level);

        /// <summary>
        /// Logs the given formatted message with the given priority.
        /// </summary>
        /// <param name="message">The format string message.</param>
        /// <param name="arg1">The first formatted message argument.</param>
        /// <param name="arg2">The second formatted message argument.</param>
        /// <param name="level">The log level of the message.</param>
        void LogFormat(string message, object arg1, object arg2, LogLevel level);

        /// <summary>
        /// Logs the given formatted message with the given priority.
        /// </summary>
        /// <param name="message">The format string message.</param>
        /// <param name="arg1">The first formatted message argument.</param>
        /// <param name="arg2">The second formatted message argument.</param>
        /// <param name="arg3">The third formatted message argument.</param>
        /// <param name="level">The log level of the message.</param>
        void LogFormat(string message, object arg1, object arg2, object arg3, LogLevel level);

        /// <summary>
        /// Logs the given formatted message with the given priority.
        /// </summary>
        /// <param name="message">The format string message.</param>
        /// <param name="args">The formatted message arguments.</param>
        /// <param name="level">The log level of the message.</param>
        void LogFormat(string message, object[] args, LogLevel level);
    }
}
