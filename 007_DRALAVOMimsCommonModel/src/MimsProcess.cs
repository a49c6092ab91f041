/*
 * Maps MimsProcesses rows: a named process with a required URI, an XML configuration value and
 * optional job-creation and configuration class IDs, plus the scheduled jobs that use it, which
 * the constructor starts as an empty set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsProcesses")]
    public class MimsProcess
    {
        public MimsProcess()
        {
            MimsScheduledJobs = new HashSet<MimsScheduledJob>();
        }

        [Key]
        public Guid ProcessID { get; set; }

        [Required]
        [StringLength(50)]
        public string ProcessName { get; set; }

        [Required]
        [StringLength(250)]
        public string ProcessURI { get; set; }

        [Column(TypeName = "xml")]
        public string ProcessConfiguration { get; set; }

        /// <summary>
        /// Stored in the TicketCreationClassID column; null leaves the process without a
        /// job-creation class.
        /// </summary>
        [Column("TicketCreationClassID")]
        public Guid? JobCreationClassID { get; set; }

        public Guid? ProcessConfigurationClassID { get; set; }

        public virtual MimsConfigurationClass JobCreationClass { get; set; }

        public virtual MimsConfigurationClass ProcessConfigurationClass { get; set; }

        public virtual ICollection<MimsScheduledJob> MimsScheduledJobs { get; set; }
    }
}
