/*
 * Join row for the MimsWebRibbonTabGroups table, placing one group on one tab by GroupID and
 * TabID. Sequence orders groups within that tab. A single group may appear on several tabs through
 * separate rows.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  Association table between Tabs and Groups
    /// </summary>
    [Table("MimsWebRibbonTabGroups")]
    public class MimsWebRibbonTabGroup
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        public Guid TabID { get; set; }

        public int Sequence { get; set; }

        public virtual MimsWebRibbonGroup MimsWebRibbonGroup { get; set; }

        public virtual MimsWebRibbonTab MimsWebRibbonTab { get; set; }
    }
}
