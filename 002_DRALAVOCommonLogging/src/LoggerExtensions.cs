/*
 * Shortcuts over ILogger: Enter and Exit take the caller's name from the compiler, and Log and
 * LogFormat send their message at Debug level.
 */
using System.Runtime.CompilerServices;

namespace DRALAVO.Common.Logging
{
    /// <summary>
    /// Short forms of the <see cref="ILogger"/> calls: the calling member's name and the Debug level.
    /// </summary>
    public static class LoggerExtensions
    {
        /// <summary>
        /// CallerMemberName fills methodName with the calling member's name when the argument is
        /// left out, so calling Enter() from Save logs "Save".
        /// </summary>
        public static void Enter(this ILogger log, [CallerMemberName] string methodName = null)
        {
            log.Enter(methodName);
        }

        public static void Exit(this ILogger log, [CallerMemberName] string methodName = null)
        {
            log.Exit(methodName);
        }

        public static void Log(this ILogger log, string message)
        {
            log.Log(message, LogLevel.Debug);
        }

        public static void LogFormat(this ILogger log, string message, object arg)
        {
            log.LogFormat(message, arg, LogLevel.Debug);
        }

        public static void LogFormat(this ILogger log, string message, object arg1, object arg2)
        {
            log.LogFormat(message, arg1, arg2, LogLevel.Debug);
        }
    }
}
