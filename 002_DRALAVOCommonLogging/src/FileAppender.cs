using log4net.Appender;

namespace DRALAVO.Common.Logging
{
    /// <summary>
    /// Encapsulates file appenders, only used internally.
    /// </summary>
    internal class FileAppender : log4net.Appender.FileAppender
    {
        /// <summary>
        /// Gets or sets the file.
        /// </summary>
        /// <value>The file.</value>
        public override string File
        {
            get { return base.File; }
            // Placeholders such as $data or $temp are expanded before log4net sees the path, so
            // the file is opened at the resolved location.
            set { base.File = PathsInternal.GetLocalPath(value); }
        }
    }
}
