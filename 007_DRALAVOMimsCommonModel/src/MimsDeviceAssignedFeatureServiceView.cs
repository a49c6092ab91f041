/*
 * Read model for MimsDeviceAssignedFeatureServiceView, joining a device to an incremental feature
 * service with its server addresses, credentials, extract and sync dates, sync type and zip
 * checksum. The seven columns with Order 0 to 6 form the composite key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDeviceAssignedFeatureServiceView")]
  public class MimsDeviceAssignedFeatureServiceView
  {
    [Key]
    [Column(Order = 0)]
    [StringLength(100)]
    public string IncrementalName { get; set; }
    public DateTime? LastExtractDate { get; set; }
    public DateTime? LastSyncDate { get; set; }
    [Key]
    [Column(Order = 1)]
    [StringLength(100)]
    public string DeviceName { get; set; }
    [Key]
    [Column(Order = 2)]
    public bool AllowRecovery { get; set; }
    [Key]
    [Column(Order = 3)]
    public Guid ID { get; set; }
    [Key]
    [Column(Order = 4)]
    [StringLength(100)]
    public string ServiceName { get; set; }
    [Key]
    [Column(Order = 5)]
    public string ServiceURI { get; set; }
    [Key]
    [Column(Order = 6)]
    public string ArcGISServerURI { get; set; }
    /// <summary>
    /// UserName, Password, DeviceID, SyncType and ZipChecksum are outside the key, so rows that
    /// differ only in these share one identity when Entity Framework tracks them.
    /// </summary>
    [StringLength(100)]
    public string UserName { get; set; }
    [StringLength(100)]
    public string Password { get; set; }
    public Guid DeviceID { get; set; }
    public IncrementalSyncType SyncType { get; set; }
    public string ZipChecksum { get; set; }
  }
}
