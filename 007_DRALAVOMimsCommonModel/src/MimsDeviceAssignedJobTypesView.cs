/*
 * Read model for the MimsDeviceAssignedTicketTypesView view, whose Ticket columns appear under Job
 * property names through Column attributes. JobTypeID, DeviceName and DeviceID form the key, and
 * JobConfiguration holds the xml-typed configuration column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsDeviceAssignedTicketTypesView")]
  public class MimsDeviceAssignedJobTypesView
  {
    [Key]
    [Column("TicketTypeID", Order = 0)]
    public Guid JobTypeID { get; set; }
    [Key]
    [Column(Order = 1)]
    [StringLength(100)]
    public string DeviceName { get; set; }
    [Key]
    [Column(Order = 2)]
    public Guid DeviceID { get; set; }
    [StringLength(50)]
    [Column("TicketTypeName")]
    public string JobTypeName { get; set; }
    public Guid? BrokerID { get; set; }
    [Column("TicketConfiguration", TypeName = "xml")]
    public string JobConfiguration { get; set; }
  }
}
