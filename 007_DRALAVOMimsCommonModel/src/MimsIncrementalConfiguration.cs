/*
 * Maps MimsIncrementalConfiguration, which holds two required directory paths of up to 500
 * characters each, one for full data and one for incremental data.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsIncrementalConfiguration")]
  public class MimsIncrementalConfiguration
  {
    [Key]
    public Guid ID { get; set; }
    [Required]
    [StringLength(500)]
    public string FullDirectory { get; set; }
    [Required]
    [StringLength(500)]
    public string IncrementalDirectory { get; set; }
  }
}
