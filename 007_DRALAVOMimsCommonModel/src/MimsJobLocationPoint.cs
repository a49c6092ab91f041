/*
 * Maps one point of a job location in MimsTicketLocationPoint, keyed by job ID and SeqNum; SeqNum
 * is supplied rather than database-generated, so each point needs a distinct SeqNum within its
 * job.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicketLocationPoint")]
  public class MimsJobLocationPoint
  {
    [Key]
    [Column("TicketId", Order = 0)]
    public Guid JobId { get; set; }
    [Key]
    [Column(Order = 1)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int SeqNum { get; set; }
    public double X { get; set; }
    public double Y { get; set; }

    public virtual MimsJobLocation Location { get; set; }
  }
}
