/*
 * Link entity assigning one user to one configuration group by their IDs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupUsers")]
    public class MimsConfigurationGroupUser
    {
        [Key]
        public Guid ID { get; set; }

        public Guid ConfigurationGroupID { get; set; }

        public Guid UserID { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsUser User { get; set; }
    }
}
