/*
 * Entity for the MimsWebRibbonGroup table: a named set of ribbon buttons that sits inside tabs. It
 * never holds tabs or buttons directly; each link is its own join row (MimsWebRibbonTabGroup,
 * MimsWebRibbonGroupButton) carrying foreign keys and a Sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  Groups Tools by specific functionality within a Tab
    /// </summary>
    [Table("MimsWebRibbonGroup")]
    public class MimsWebRibbonGroup
    {
        public MimsWebRibbonGroup()
        {
            // Starting with empty sets lets a new group take links straight away, with no null
            // checks.
            MimsWebRibbonContentGroups = new HashSet<MimsWebRibbonContentGroup>();
            MimsWebRibbonGroupButtons = new HashSet<MimsWebRibbonGroupButton>();
            MimsWebRibbonTabGroups = new HashSet<MimsWebRibbonTabGroup>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Caption { get; set; }

        [StringLength(100)]
        public string Description { get; set; }

        public virtual ICollection<MimsWebRibbonContentGroup> MimsWebRibbonContentGroups { get; set; }

        /// <summary>
        /// HashSet keeps no order, so display order comes from each join row's Sequence and not
        /// from this collection.
        /// </summary>
        public virtual ICollection<MimsWebRibbonGroupButton> MimsWebRibbonGroupButtons { get; set; }

        public virtual ICollection<MimsWebRibbonTabGroup> MimsWebRibbonTabGroups { get; set; }
    }
}
