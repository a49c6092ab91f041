/*
 * Maps MimsWebRibbonContentGroups rows: each links a group and a content item by required Guids,
 * with an integer Sequence and navigation properties to the button tool and the ribbon group.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsWebRibbonContentGroups")]
    public class MimsWebRibbonContentGroup
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        public Guid ContentID { get; set; }

        public int Sequence { get; set; }

        public virtual MimsWebRibbonButtonTool MimsWebRibbonButtonTool { get; set; }

        public virtual MimsWebRibbonGroup MimsWebRibbonGroup { get; set; }
    }
}
