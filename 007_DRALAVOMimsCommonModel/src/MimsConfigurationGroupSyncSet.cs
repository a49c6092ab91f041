/*
 * Link entity assigning a sync set to a configuration group.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupSyncSets")]
    public class MimsConfigurationGroupSyncSet
    {
        [Key]
        public Guid ID { get; set; }

        public Guid SyncSetID { get; set; }

        public Guid ConfigurationGroupID { get; set; }

        /// <summary>
        /// Nullable, so a link may carry no position in the group's order.
        /// </summary>
        public int? Sequence { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsSyncSet SyncSet { get; set; }
    }
}
