using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration
{
    /// <summary>
    /// Represents a controlled task class
    /// </summary>
    [DataContract(Name = "ControlledTask", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddinControlledTask : MimsAddInClass
    {
        /// <summary>
        /// Parameterless constructor for serialization; members not in the XML keep their defaults.
        /// </summary>
        public MimsAddinControlledTask() { }

        /// <summary>
        /// Gets or sets the description of the controlled task
        /// </summary>
        [DataMember(Order = 1, Name = "TaskDescription")]
        public string TaskDescription { get; set; }

        /// <summary>
        /// Gets or sets the filename of the schedule
        /// </summary>
        [DataMember(Order = 2, Name = "ExecutableFilename")]
        public string ExecutableFilename { get; set; }

        /// <summary>
        /// Gets or sets the arguments that will be passed to the schedule when the controlled task is scheduled
        /// </summary>
        [DataMember(Order = 3, Name = "ExecutableParameters", IsRequired = false)]
        public string ExecutableParameters { get; set; }

        /// <summary>
        /// Gets or sets the amount of time from the last execution to sleep
        /// </summary>
        [DataMember(Order = 4, Name = "SleepDuration", IsRequired = false)]
        public int? SleepDuration { get; set; }

        /// <summary>
        /// Gets or sets whether to start the schedule on execution of the controlled task
        /// </summary>
        [DataMember(Order = 5, Name = "Enabled", IsRequired = false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets limits how often the schedule can be triggered
        /// </summary>
        [DataMember(Order = 6, Name = "CronSchedule", IsRequired = false)]
        public string CronSchedule { get; set; }

        /// <summary>
        /// Gets or sets whether a second instance can be started
        /// </summary>
        [DataMember(Order = 7, Name = "RunMultipleInstances", IsRequired = false)]
        public bool RunMultipleInstances { get; set; }
    }
}
