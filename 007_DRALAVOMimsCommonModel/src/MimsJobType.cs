/*
 * Maps MimsTicketTypes rows that describe a job type: its name, an optional broker, edit and
 * configuration class IDs, an XML configuration value and a client-only flag. The constructor
 * seeds the four child collections, so related configuration-group links, schedules, jobs and
 * views can be added to a new instance straight away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsTicketTypes")]
    public class MimsJobType
    {
        public MimsJobType()
        {
            MimsConfigurationGroupJobTypes = new HashSet<MimsConfigurationGroupJobType>();
            MimsScheduledJobs = new HashSet<MimsScheduledJob>();
            MimsJobs = new HashSet<MimsJob>();
            MimsJobViews = new HashSet<MimsJobView>();
        }

        [StringLength(50)]
        [Column("TicketTypeName")]
        public string Name { get; set; }

        public Guid? BrokerID { get; set; }

        [Key]
        [Column("TicketTypeID")]
        public Guid ID { get; set; }

        /// <summary>
        /// The Ticket-prefixed column names here and on JobConfigurationClassID differ from the
        /// property names, so these Column attributes carry the mapping.
        /// </summary>
        [Column("TicketEditClassID")]
        public Guid? JobEditClassID { get; set; }

        public bool ClientOnly { get; set; }

        [Column(TypeName = "xml")]
        public string Configuration { get; set; }

        [Column("TicketConfigurationClassID")]
        public Guid? JobConfigurationClassID { get; set; }

        public virtual MimsBroker MimsBroker { get; set; }

        public virtual MimsConfigurationClass JobEditConfigurationClass { get; set; }

        public virtual MimsConfigurationClass MimsConfigConfigurationClass { get; set; }

        public virtual ICollection<MimsConfigurationGroupJobType> MimsConfigurationGroupJobTypes { get; set; }

        public virtual ICollection<MimsScheduledJob> MimsScheduledJobs { get; set; }

        public virtual ICollection<MimsJob> MimsJobs { get; set; }

        public virtual ICollection<MimsJobView> MimsJobViews { get; set; }
    }
}
