/*
 * Maps a device row from MimsDevices, storing Name and ID in the DeviceName and DeviceID columns,
 * and links the device to its configuration groups, incremental acknowledgements and client sync
 * records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDevices")]
  public class MimsDevice
  {
    [Required]
    [StringLength(100)]
    [Column("DeviceName")]
    public string Name { get; set; }
    public string Description { get; set; }
    [Key]
    [Column("DeviceID")]
    public Guid ID { get; set; }

    public virtual ICollection<MimsConfigurationGroupDevice> ConfigurationGroups { get; set; }
    public virtual ICollection<MimsIncrementalAcknowledgement> Acknowledgements { get; set; }
    public virtual ICollection<MimsIncrementalClientSyncStatus> ClientSyncStatus { get; set; }

    /// <summary>
    /// Starts each collection empty, so children can be added to a new device before saving without
    /// a null check.
    /// </summary>
    public MimsDevice()
    {
      ConfigurationGroups = new HashSet<MimsConfigurationGroupDevice>();
      Acknowledgements = new HashSet<MimsIncrementalAcknowledgement>();
      ClientSyncStatus = new HashSet<MimsIncrementalClientSyncStatus>();
    }
  }
}
