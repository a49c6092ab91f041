/*
 * Entity holding client settings: a check interval and a dormant period in minutes, service
 * addresses, a process name, directories and an optional sync chunk size.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsClientConfiguration")]
    public class MimsClientConfiguration
    {
        public int CheckIntervalInMinutes { get; set; }

        public int CheckDormantPeriodMinutes { get; set; }

        public string WorkOrderServiceURL { get; set; }

        [StringLength(100)]
        public string LifeDependentProcessName { get; set; }

        public int StallBetweenSendAndReceive { get; set; }

        [Key]
        public Guid ClientConfigurationID { get; set; }

        public string RootDirectory { get; set; }

        public string SyncServiceURL { get; set; }

        /// <summary>
        /// Nullable, so a row may leave the chunk size unset.
        /// </summary>
        public int? SyncChunkSize { get; set; }

        /// <summary>
        /// Required, unlike RootDirectory, so validation rejects a null or empty value.
        /// </summary>
        [Required]
        public string TemporaryDirectory { get; set; }
    }
}
