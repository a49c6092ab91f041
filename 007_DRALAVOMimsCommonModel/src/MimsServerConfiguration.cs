/*
 * Maps the MimsServerConfiguration row holding folder names, access flags, recovery settings and a
 * default configuration group. Capabilities are kept as JSON text in internalCapabilities, and the
 * unmapped Capabilities property converts between that text and a MimsServerCapabilities object
 * with Json.NET on every read and write.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsServerConfiguration")]
    public class MimsServerConfiguration
    {
        /// <summary>
        /// The setter is internal, so code outside this assembly changes the JSON only through the
        /// Capabilities setter.
        /// </summary>
        public string internalCapabilities { get; internal set; }

        public Guid ID { get; set; }

        public string WorkOrdersDirectory { get; set; }

        [StringLength(50)]
        [Column("TicketFolderName")]
        public string JobFolderName { get; set; }

        [Required]
        [StringLength(50)]
        public string UsersFolderName { get; set; }

        [Required]
        [StringLength(50)]
        public string OutboxFolderName { get; set; }

        [Column("MaxWebViewTickets")]
        public int? MaxWebViewJobs { get; set; }

        public bool AllowMetadata { get; set; }

        public bool AllowOpenNoAuth { get; set; }

        public bool AllowOpenBasic { get; set; }

        public bool AllowOpenWindows { get; set; }

        public bool AllowSecureNoAuth { get; set; }

        public bool AllowSecureBasic { get; set; }

        public bool AllowSecureWindows { get; set; }

        [Required]
        [StringLength(200)]
        public string HostName { get; set; }

        public bool AllowRecovery { get; set; }

        public bool AllowChangeConfigurationGroup { get; set; }

        public int RecoveryDays { get; set; }

        public Guid? DefaultConfigurationGroup { get; set; }

        public string TemporaryDirectory { get; set; }

        public virtual MimsConfigurationGroup MimsConfigurationGroup { get; set; }

        [NotMapped]
        public MimsServerCapabilities Capabilities
        {
            // Each read deserializes afresh and returns a new object, so edits to that object are
            // lost unless it is assigned back through the setter.
            get
            {
                return GetServerCapabilities();
            }
            set
            {
                // Null becomes an empty string, which GetServerCapabilities turns back into null.
                this.internalCapabilities = value != null ? JsonConvert.SerializeObject(value) : string.Empty;
            }
        }

        private MimsServerCapabilities GetServerCapabilities()
        {
            if (string.IsNullOrWhiteSpace(this.internalCapabilities)) return null;

            // Besides empty text, the literal [] also means no capabilities. Anything else must be
            // valid JSON or JsonConvert throws; for example {"SupportsArcGISPro":true} yields that
            // flag true and the other properties at their defaults.
            if (!this.internalCapabilities.Equals("[]"))
            {
                return JsonConvert.DeserializeObject<MimsServerCapabilities>(this.internalCapabilities);
            }
            return null;
        }
    }
}
