/*
 * Maps MimsWebHelpDescriptions rows: a required name of up to 100 characters and a required
 * description of up to 500; ID is the key by naming convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsWebHelpDescriptions")]
    public class MimsWebHelpDescription
    {
        public Guid ID { get; set; }

        [Required]
        [StringLength(100)]
        public string Name { get; set; }


        [Required]
        [StringLength(500)]
        public string Description { get; set; }

    }
}
