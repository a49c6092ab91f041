using System;

namespace DRALAVO.Common.Manifest.Core
{
    /// <summary>
    /// Thrown when the manifest file is absent and creation was not requested.
    /// </summary>
    public class ManifestMissingException : Exception
    {
        private readonly string message;

        public ManifestMissingException()
            : this(string.Empty)
        {
        }

        public ManifestMissingException(string filePath)
            : this(filePath, null)
        {
        }

        /// <summary>
        /// A null or blank path gives a generic message instead of naming the file.
        /// </summary>
        public ManifestMissingException(string filePath, Exception inner)
            : base(filePath, inner)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                this.message = "Manifest file could not be found.";
            }
            else
            {
                this.message = $"Manifest file '{filePath}' could not be found";
            }
        }

        /// <summary>
        /// Message is overridden so the formatted text replaces the raw path passed to the base
        /// class.
        /// </summary>
        public override string Message => this.message;
    }
}
