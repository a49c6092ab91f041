/*
 * Maps MimsTicketView rows: a named view over one optional job type, holding filter SQL text,
 * column and button settings, and a set of attached report views that the constructor starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsTicketView")]
    public class MimsJobView
    {
        public MimsJobView()
        {
            MimsJobReportViews = new HashSet<MimsJobReportView>();
        }

        [Key]
        public Guid ID { get; set; }

        [StringLength(100)]
        public string Name { get; set; }

        /// <summary>
        /// FilterSQL and DataFilterSQL carry no StringLength, so validation places no cap on their
        /// length.
        /// </summary>
        public string FilterSQL { get; set; }

        [Column("TicketTypeID")]
        public Guid? JobTypeID { get; set; }

        public string ViewColumns { get; set; }

        public string DataFilterSQL { get; set; }

        [StringLength(250)]
        public string EnabledButtons { get; set; }

        public virtual ICollection<MimsJobReportView> MimsJobReportViews { get; set; }

        public virtual MimsJobType MimsJobType { get; set; }
    }
}
