/*
 * Entity describing one incremental extract from a feature service: its schedule, sync type, last
 * extract and sync times, the outcome of the last update, and child collections of group links,
 * change packets and per-client sync status. Two instances are equal when their IDs match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsArcGISServerIncremental")]
    public class MimsArcGISServerIncremental : IEquatable<MimsArcGISServerIncremental>
    {
        public MimsArcGISServerIncremental()
        {
            // All three child collections start empty, so callers can add to them on a new
            // instance without a null check.
            ConfigurationGroupArcGISIncrementals = new HashSet<MimsConfigurationGroupArcGISIncremental>();
            ClientSyncStatus = new HashSet<MimsIncrementalClientSyncStatus>();
            ChangePackets = new HashSet<MimsIncrementalChangePacket>();
        }

        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string IncrementalName { get; set; }

        /// <summary>
        /// Nullable; a null here means no value has been stored for this incremental.
        /// </summary>
        public DateTime? LastExtractDate { get; set; }

        public DateTime? LastSyncDate { get; set; }

        public bool IsEnabled { get; set; }

        public Guid FeatureServiceID { get; set; }

        public string CronSchedule { get; set; }

        public bool LastUpdateSuccessful { get; set; }

        public string Message { get; set; }

        public IncrementalSyncType SyncType { get; set; }

        public bool StopOnFailure { get; set; }

        public bool RunOnSchedule { get; set; }

        public bool OverrideCronSchedule { get; set; }

        public string ZipChecksum { get; set; }

        public bool DeleteAcknowledgedPackets { get; set; }

        public virtual MimsArcGISFeatureService ArcGISFeatureService { get; set; }

        public virtual ICollection<MimsConfigurationGroupArcGISIncremental> ConfigurationGroupArcGISIncrementals { get; set; }

        public virtual ICollection<MimsIncrementalChangePacket> ChangePackets { get; set; }

        public virtual ICollection<MimsIncrementalClientSyncStatus> ClientSyncStatus { get; set; }

        /// <summary>
        /// Compares only ID, so two objects loaded separately for the same row count as equal even
        /// if their other fields differ; a null argument gives false.
        /// </summary>
        public bool Equals( MimsArcGISServerIncremental other )
        {
            if ( other == null )
            {
                return false;
            }

            return ID == other.ID;
        }
    }
}
