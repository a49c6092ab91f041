/*
 * Entity for the MimsWebRibbonTab table: a top-level ribbon tab with a caption and position. It
 * reaches its groups only through MimsWebRibbonTabGroup join rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  Base description of a web ribbon tab
    /// </summary>
    [Table("MimsWebRibbonTab")]
    public class MimsWebRibbonTab
    {
        public MimsWebRibbonTab()
        {
            // Empty set so links can be added to a new tab without a null check.
            MimsWebRibbonTabGroups = new HashSet<MimsWebRibbonTabGroup>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Caption { get; set; }

        /// <summary>
        /// Orders tabs; nothing here keeps values unique.
        /// </summary>
        public int Sequence { get; set; }

        public virtual ICollection<MimsWebRibbonTabGroup> MimsWebRibbonTabGroups { get; set; }
    }
}
