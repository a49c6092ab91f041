/*
 * Read model for MimsDeviceAssignedWebMapView, one row per web map per device, with its portal
 * location, preplanned offline area, presentation item and flags for enabling and offline
 * availability.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDeviceAssignedWebMapView")]
  public class MimsDeviceAssignedWebMapView
  {
    /// <summary>
    /// Unlike the other device view models in this set, only ID carries Key here; the Column Order
    /// values on the remaining columns set their order but don't add them to the key.
    /// </summary>
    [Key]
    [Column(Order = 0)]
    public Guid ID { get; set; }
    [Column(Order = 1)]
    [StringLength(100)]
    public string Name { get; set; }
    [Column(Order = 2)]
    [StringLength(250)]
    public string PortalURL { get; set; }
    [Column(Order = 3)]
    [StringLength(50)]
    public string PortalItemID { get; set; }
    [Column(Order = 4)]
    [StringLength(50)]
    public string PrePlannedAreaID { get; set; }
    [Column(Order = 5)]
    [StringLength(50)]
    public string PrePlannedAreaName { get; set; }
    [Column(Order = 6)]
    [StringLength(100)]
    public string DeviceName { get; set; }
    [Column(Order = 7)]
    public bool IsEnabled { get; set; }
    [Column(Order = 8)]
    public bool MakeAvailableOffline { get; set; }
    [Column(Order = 9)]
    [StringLength(50)]
    public string PresentationItemPortalId { get; set; }
  }
}
