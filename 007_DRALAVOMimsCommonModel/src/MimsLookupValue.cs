/*
 * Maps one MimsLookupValues entry, tied to its lookup by the required LookupID; Value, Order and
 * Code live in Lookup-prefixed columns, so their Column attributes carry the mapping.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsLookupValues")]
    public class MimsLookupValue
    {
        [Key]
        public Guid ID { get; set; }

        public Guid LookupID { get; set; }

        [Required]
        [Column("LookupValue")]
        [StringLength(100)]
        public string Value { get; set; }

        [Column("LookupOrder")]
        public int Order { get; set; }

        [Column("LookupCode")]
        [StringLength(100)]
        public string Code { get; set; }

        public virtual MimsLookup Lookup { get; set; }
    }
}
