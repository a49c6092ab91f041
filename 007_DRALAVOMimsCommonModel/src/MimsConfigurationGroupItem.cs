/*
 * Link entity assigning one configuration item to one group; it has no Key attribute, so ID is the
 * key by naming convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupItems")]
    public class MimsConfigurationGroupItem
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        public Guid ItemID { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsConfigurationItem Item { get; set; }
    }
}
