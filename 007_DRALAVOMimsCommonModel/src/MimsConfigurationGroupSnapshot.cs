/*
 * Link entity assigning one geodatabase snapshot to one configuration group; ID is the key by
 * naming convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupSnapshots")]
    public class MimsConfigurationGroupSnapshot
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        public Guid SnapshotID { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsGeodatabaseSnapshot Snapshot { get; set; }
    }
}
