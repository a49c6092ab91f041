/*
 * Maps MimsVersion rows, each pairing a double-typed version with an optional file name of up to
 * 250 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsVersion")]
    public class MimsVersion
    {
        public Guid ID { get; set; }

        public Double Version { get; set; }

        [StringLength(250)]
        public string Filename { get; set; }
    }
}
