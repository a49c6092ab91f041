/*
 * Maps MimsLookups rows: a named list whose entries live in Values, which the constructor starts
 * as an empty set, plus an optional last-update timestamp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsLookups")]
    public class MimsLookup
    {
        public MimsLookup()
        {
            Values = new HashSet<MimsLookupValue>();
        }

        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string LookupName { get; set; }

        public Nullable<DateTime> LastUpdateDate { get; set; }

        public virtual ICollection<MimsLookupValue> Values { get; set; }
    }
}
