/*
 * Read model for MimsTicketPayloadView, pairing a job's fields with its xml payload text and an
 * assigned user name. The seven columns with Order 0 to 6 form the key, while CompletionDate and
 * AssignedUser are outside it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicketPayloadView")]
  public class MimsJobPayloadView
  {
    [Key]
    [Column("TicketData", Order = 0, TypeName = "xml")]
    public string JobData { get; set; }
    [Key]
    [Column("TicketId", Order = 1)]
    public Guid JobId { get; set; }
    [Key]
    [Column("TicketIdPublic", Order = 2)]
    [StringLength(50)]
    public string Name { get; set; }
    [Key]
    [Column(Order = 3)]
    public DateTime CreationDate { get; set; }
    public DateTime? CompletionDate { get; set; }
    [Key]
    [Column(Order = 4)]
    [StringLength(255)]
    public string Description { get; set; }
    /// <summary>
    /// Status is a plain int here, not the JobStatus type used by MimsJob, and DatabaseGenerated
    /// None keeps it from being treated as generated.
    /// </summary>
    [Key]
    [Column(Order = 5)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int Status { get; set; }
    [Key]
    [Column("TicketType", Order = 6)]
    public Guid JobType { get; set; }
    [StringLength(100)]
    public string AssignedUser { get; set; }
  }
}
