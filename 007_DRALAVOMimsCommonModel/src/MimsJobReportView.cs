/*
 * Maps a row of MimsTicketReportView: a named report on a job view, with optional render and
 * generate class IDs and navigation properties to those classes and to the view.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsTicketReportView")]
    public class MimsJobReportView
    {
        [Key]
        public Guid ID { get; set; }

        /// <summary>
        /// The property and column names differ, so without this Column attribute the mapping would
        /// look for a JobViewID column.
        /// </summary>
        [Column("TicketViewID")]
        public Guid? JobViewID { get; set; }

        public Guid? ReportRenderClass { get; set; }

        public Guid? ReportGenerateClass { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public virtual MimsConfigurationClass RenderConfigurationClass { get; set; }

        public virtual MimsConfigurationClass GenerateConfigurationClass { get; set; }

        public virtual MimsJobView MimsJobView { get; set; }
    }
}
