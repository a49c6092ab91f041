/*
 * Entity describing a loadable class by its class name, assembly name and XAP file name, with an
 * optional display name and category. Other entities refer to a class in several roles, so this
 * type holds one inverse collection for each role. Processes use it for configuration or for
 * creation, job report views for rendering or generating, and job types for editing or
 * configuration. It also holds collections of configuration XMLs, schedule types and web ribbon
 * button tools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationClasses")]
    public class MimsConfigurationClass
    {
        public MimsConfigurationClass()
        {
            // Every inverse collection starts empty, so a new class can be linked to other
            // entities before it is saved.
            MimsConfigurationXmls = new HashSet<MimsConfigurationXml>();
            ProcessConfigurationClasses = new HashSet<MimsProcess>();
            ProcessesCreationClasses = new HashSet<MimsProcess>();
            MimsScheduleTypes = new HashSet<MimsScheduleType>();
            JobReportRenderClasses = new HashSet<MimsJobReportView>();
            JobReportGenerateClasses = new HashSet<MimsJobReportView>();
            JobEditClasses = new HashSet<MimsJobType>();
            JobConfigurationClasses = new HashSet<MimsJobType>();
            MimsWebRibbonButtonTools = new HashSet<MimsWebRibbonButtonTool>();
        }

        [Key]
        public Guid ClassID { get; set; }

        [Required]
        [StringLength(250)]
        public string ClassName { get; set; }

        [Required]
        [StringLength(250)]
        public string AssemblyName { get; set; }

        /// <summary>
        /// Required, as are ClassName and AssemblyName, and each is limited to 250 characters.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string XapFileName { get; set; }

        [StringLength(250)]
        public string DisplayName { get; set; }

        [StringLength(50)]
        public string Category { get; set; }

        public virtual ICollection<MimsConfigurationXml> MimsConfigurationXmls { get; set; }

        public virtual ICollection<MimsProcess> ProcessConfigurationClasses { get; set; }

        public virtual ICollection<MimsProcess> ProcessesCreationClasses { get; set; }

        public virtual ICollection<MimsScheduleType> MimsScheduleTypes { get; set; }

        public virtual ICollection<MimsJobReportView> JobReportRenderClasses { get; set; }

        public virtual ICollection<MimsJobReportView> JobReportGenerateClasses { get; set; }

        public virtual ICollection<MimsJobType> JobEditClasses { get; set; }

        public virtual ICollection<MimsJobType> JobConfigurationClasses { get; set; }

        public virtual ICollection<MimsWebRibbonButtonTool> MimsWebRibbonButtonTools { get; set; }
    }
}
