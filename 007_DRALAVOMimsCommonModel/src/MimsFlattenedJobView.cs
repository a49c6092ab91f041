/*
 * Read model for MimsFlattenedTicketView, whose rows combine job fields such as JobIdPublic,
 * Status and JobType with action fields such as ActionDate, ActionerUserName and IsLastAction,
 * plus the xml payload text. Ticket-named columns appear under Job names through Column
 * attributes. The thirteen columns with Order 0 to 12, the xml payload among them, form the
 * composite key, and the remaining four properties are outside it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsFlattenedTicketView")]
  public class MimsFlattenedJobView
  {
    [Key]
    [Column("TicketData", Order = 0, TypeName = "xml")]
    public string JobData { get; set; }
    /// <summary>
    /// ActionStatus and Status are plain ints here, while MimsJob.Status uses the JobStatus type;
    /// DatabaseGenerated None stops these int key columns from being treated as database-generated.
    /// </summary>
    [Key]
    [Column(Order = 1)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int ActionStatus { get; set; }
    [Key]
    [Column("TicketId", Order = 2)]
    public Guid JobId { get; set; }
    [Key]
    [Column("TicketIdPublic", Order = 3)]
    [StringLength(50)]
    public string JobIdPublic { get; set; }
    [Key]
    [Column(Order = 4)]
    public DateTime CreationDate { get; set; }
    [Key]
    [Column(Order = 5)]
    [StringLength(255)]
    public string Description { get; set; }
    [Key]
    [Column(Order = 6)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int Status { get; set; }
    [Key]
    [Column("TicketType", Order = 7)]
    public Guid JobType { get; set; }
    [Key]
    [Column(Order = 8)]
    public bool IsLastAction { get; set; }
    [Key]
    [Column(Order = 9)]
    public DateTime ActionDate { get; set; }
    [Key]
    [Column(Order = 10)]
    [StringLength(50)]
    public string ActionerUserName { get; set; }
    [Key]
    [Column("TicketHolderName", Order = 11)]
    [StringLength(50)]
    public string JobHolderName { get; set; }
    [Key]
    [Column(Order = 12)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int ActionDurationMinutes { get; set; }
    public Guid? PrecedingActionID { get; set; }
    [Column("TicketTypeName")]
    [StringLength(50)]
    public string JobTypeName { get; set; }
    public DateTime? CompletionDate { get; set; }
    public DateTime? LastUpdateDate { get; set; }
  }
}
