/*
 * Maps MimsSyncSetGroup rows: a named group of sync sets, which the constructor starts empty, with
 * an optional ParentID that has no navigation property, so the parent is found by querying that
 * ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsSyncSetGroup")]
    public class MimsSyncSetGroup
    {
        public MimsSyncSetGroup()
        {
            MimsSyncSets = new HashSet<MimsSyncSet>();
        }

        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string Name { get; set; }

        public Guid? ParentID { get; set; }

        public virtual ICollection<MimsSyncSet> MimsSyncSets { get; set; }
    }
}
