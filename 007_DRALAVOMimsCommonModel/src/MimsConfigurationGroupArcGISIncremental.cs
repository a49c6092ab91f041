/*
 * Link entity that joins one configuration group to one incremental by their IDs, with a flag
 * saying whether recovery is allowed for that pairing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupArcGISIncremental")]
    public class MimsConfigurationGroupArcGISIncremental
    {
        [Key]
        public Guid ID { get; set; }

        public Guid ConfigurationGroupID { get; set; }

        public Guid IncrementalID { get; set; }

        public bool AllowRecovery { get; set; }

        public virtual MimsArcGISServerIncremental Incremental { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }
    }
}
