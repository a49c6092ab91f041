/*
 * Entity for a task that names an executable and its parameters, with an optional sleep duration,
 * an enabled flag and a cron schedule. It also holds a task type, a cache text with its time, and
 * the folders and requests that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsControlledTasks")]
    public class MimsControlledTask
    {
        public MimsControlledTask()
        {
            // Folders and requests start as empty sets.
            Folders = new HashSet<MimsControlledTaskFolder>();
            Requests = new HashSet<MimsControlledTaskRequest>();
        }

        [Key]
        public Guid ID { get; set; }

        /// <summary>
        /// Maps to the TaskDescription column and is required, with at most 100 characters.
        /// </summary>
        [Required]
        [StringLength(100)]
        [Column("TaskDescription")]
        public string Name { get; set; }

        public string ExecutableFilename { get; set; }

        public string ExecutableParameters { get; set; }

        public int? SleepDuration { get; set; }

        public bool? Enabled { get; set; }

        [StringLength(200)]
        public string CronSchedule { get; set; }

        public bool RunMultipleInstances { get; set; }

        public string TaskCache { get; set; }

        public DateTime? TaskCacheTime { get; set; }

        public MimsControlledTaskType TaskType { get; set; }

        public virtual ICollection<MimsControlledTaskFolder> Folders { get; set; }

        public virtual ICollection<MimsControlledTaskRequest> Requests { get; set; }
    }
}
