/*
 * Read model for the MimsDeviceAssignedBasemapView view, one row per basemap per device; every
 * column except LastExtractDate belongs to the composite key, ordered by the Column Order values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDeviceAssignedBasemapView")]
  public class MimsDeviceAssignedBasemapView
  {
    [Key]
    [Column(Order = 0)]
    [StringLength(100)]
    public string Name { get; set; }
    public DateTime? LastExtractDate { get; set; }
    [Key]
    [Column(Order = 1)]
    [StringLength(250)]
    public string BasemapFilename { get; set; }
    [Key]
    [Column(Order = 2)]
    public Guid ID { get; set; }
    [Key]
    [Column(Order = 3)]
    [StringLength(100)]
    public string DeviceName { get; set; }
    [Key]
    [Column(Order = 5)]
    public bool IsEnabled { get; set; }
  }
}
