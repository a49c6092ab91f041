/*
 * Maps MimsScheduleType rows: a named schedule type with an optional URI, XML configuration and
 * configuration class ID, plus the scheduled jobs of that type, which the constructor starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsScheduleType")]
    public class MimsScheduleType
    {
        public MimsScheduleType()
        {
            MimsScheduledJobs = new HashSet<MimsScheduledJob>();
        }

        /// <summary>
        /// There is no Key attribute, so Entity Framework takes the property named ID as the key by
        /// convention.
        /// </summary>
        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string ScheduleTypeName { get; set; }

        [Column(TypeName = "xml")]
        public string ScheduleTypeConfiguration { get; set; }

        public Guid? ConfigurationClassID { get; set; }

        [StringLength(250)]
        public string ScheduleTypeURI { get; set; }

        public virtual MimsConfigurationClass MimsConfigurationClass { get; set; }

        public virtual ICollection<MimsScheduledJob> MimsScheduledJobs { get; set; }
    }
}
