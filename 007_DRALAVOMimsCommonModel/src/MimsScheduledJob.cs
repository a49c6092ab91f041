/*
 * Maps MimsScheduledTickets rows. Each is one schedule for a required job type, with an optional
 * process, schedule type and user, an enable flag, start, end and last-run dates, and two XML data
 * columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsScheduledTickets")]
    public class MimsScheduledJob
    {
        [Key]
        public Guid ScheduleID { get; set; }

        /// <summary>
        /// Not nullable, so every schedule names a job type; the value is stored in the TicketType
        /// column.
        /// </summary>
        [Column("TicketType")]
        public Guid JobType { get; set; }

        [Column(TypeName = "xml")]
        public string ScheduleData { get; set; }

        public Guid? ScheduleProcessID { get; set; }

        [StringLength(50)]
        public string ScheduleName { get; set; }

        /// <summary>
        /// Nullable, so a schedule can be enabled, disabled or unset; callers must decide how null
        /// is treated.
        /// </summary>
        public bool? ScheduleEnabled { get; set; }

        public DateTime? ScheduleStartDate { get; set; }

        public DateTime? ScheduleEndDate { get; set; }

        public DateTime? LastRunDate { get; set; }

        public Guid? ScheduleType { get; set; }

        /// <summary>
        /// Holds a Guid, not text.
        /// </summary>
        public Guid? ScheduleUserName { get; set; }

        [Column("TicketScheduleData", TypeName = "xml")]
        public string JobScheduleData { get; set; }

        [StringLength(100)]
        public string ScheduleReason { get; set; }

        public virtual MimsProcess MimsProcess { get; set; }

        public virtual MimsScheduleType MimsScheduleType { get; set; }

        public virtual MimsJobType MimsJobType { get; set; }

        public virtual MimsUser MimsUser { get; set; }
    }
}
