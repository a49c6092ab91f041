/*
 * Entity listing a table by name, with an optional order and an optional export flag, both
 * nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsConfigurationTables")]
    public class MimsConfigurationTable
    {
        [Key]
        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string TableName { get; set; }

        public int? TableOrder { get; set; }

        public bool? Export { get; set; }
    }
}
