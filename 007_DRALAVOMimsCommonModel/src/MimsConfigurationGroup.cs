/*
 * Entity for a configuration group that forms a hierarchy through ParentID, Parent and Children.
 * Through link entities it collects the incrementals, basemaps, items, devices, snapshots, sync
 * sets, job types, users and web maps assigned to it, and it also holds its server configurations.
 * Equality compares only ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroup")]
    public class MimsConfigurationGroup : IEquatable<MimsConfigurationGroup>
    {
        public MimsConfigurationGroup()
        {
            // Nine collections start empty; WebMaps and Children are not set here, so they are
            // null on a new instance until they are assigned or loaded.
            ArcGISIncrementals = new HashSet<MimsConfigurationGroupArcGISIncremental>();
            Basemaps = new HashSet<MimsConfigurationGroupBasemap>();
            Items = new HashSet<MimsConfigurationGroupItem>();
            Devices = new HashSet<MimsConfigurationGroupDevice>();
            Snapshots = new HashSet<MimsConfigurationGroupSnapshot>();
            SyncSets = new HashSet<MimsConfigurationGroupSyncSet>();
            JobTypes = new HashSet<MimsConfigurationGroupJobType>();
            Users = new HashSet<MimsConfigurationGroupUser>();
            ServerConfigurations = new HashSet<MimsServerConfiguration>();
        }

        [Key]
        public Guid ID { get; set; }

        [Column("ConfigurationGroupName")]
        [Required]
        [StringLength(100)]
        public string Name { get; set; }

        /// <summary>
        /// A null value means the group has no parent.
        /// </summary>
        public Guid? ParentID { get; set; }

        public virtual ICollection<MimsConfigurationGroupArcGISIncremental> ArcGISIncrementals { get; set; }

        public virtual ICollection<MimsConfigurationGroupBasemap> Basemaps { get; set; }

        public virtual ICollection<MimsConfigurationGroupDevice> Devices { get; set; }

        public virtual ICollection<MimsConfigurationGroupSyncSet> SyncSets { get; set; }

        public virtual ICollection<MimsConfigurationGroupJobType> JobTypes { get; set; }

        public virtual ICollection<MimsConfigurationGroupUser> Users { get; set; }

        public virtual ICollection<MimsConfigurationGroupWebMap> WebMaps { get; set; }

        public virtual ICollection<MimsServerConfiguration> ServerConfigurations { get; set; }

        public virtual ICollection<MimsConfigurationGroupItem> Items { get; set; }

        public virtual ICollection<MimsConfigurationGroupSnapshot> Snapshots { get; set; }

        public virtual MimsConfigurationGroup Parent { get; set; }

        public virtual ICollection<MimsConfigurationGroup> Children { get; set; }

        /// <summary>
        /// A null argument returns false; otherwise two groups are equal when their IDs match,
        /// whatever their names or collections hold.
        /// </summary>
        public bool Equals(MimsConfigurationGroup other)
        {
            if (other == null)
            {
                return false;
            }

            return ID == other.ID;
        }
    }
}
