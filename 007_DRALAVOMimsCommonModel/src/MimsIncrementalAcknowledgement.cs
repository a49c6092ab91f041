/*
 * Maps one row of MimsIncrementalAcknowledgements, linking a device to a change packet by their
 * IDs, with navigations to both the MimsDevice and the MimsIncrementalChangePacket.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsIncrementalAcknowledgements")]
  public class MimsIncrementalAcknowledgement
  {
    [Key]
    public Guid ID { get; set; }
    public Guid DeviceID { get; set; }
    public Guid ChangePacketID { get; set; }

    public virtual MimsDevice MimsDevice { get; set; }
    public virtual MimsIncrementalChangePacket MimsIncrementalChangePacket { get; set; }
  }
}
