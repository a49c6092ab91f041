/*
 * Link entity assigning a job type to a configuration group.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationGroupTicketTypes")]
    public class MimsConfigurationGroupJobType
    {
        [Key]
        public Guid ID { get; set; }

        public Guid ConfigurationGroupID { get; set; }

        /// <summary>
        /// The property uses the JobType name, while the stored column is TicketTypeID.
        /// </summary>
        [Column("TicketTypeID")]
        public Guid JobTypeID { get; set; }

        public virtual MimsConfigurationGroup ConfigurationGroup { get; set; }

        public virtual MimsJobType JobType { get; set; }
    }
}
