/*
 * Read model for MimsDeviceConfigurationGroupsView, pairing device names with configuration group
 * names; the two names together form the key, so each pair is one row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDeviceConfigurationGroupsView")]
  public class MimsDeviceConfigurationGroupsView
  {
    [Key]
    [Column(Order = 0)]
    [StringLength(100)]
    public string DeviceName { get; set; }
    [Key]
    [Column(Order = 1)]
    [StringLength(100)]
    public string ConfigurationGroupName { get; set; }
  }
}
