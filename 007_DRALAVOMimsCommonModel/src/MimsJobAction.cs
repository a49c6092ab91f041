/*
 * Maps one action on a job in MimsTicketAction: who acted, who holds the job, when and for how
 * long, an int status, an optional preceding action and an optional payload that actions can
 * share, plus its attachments. JobId is stored in the TicketId column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicketAction")]
  public class MimsJobAction
  {
    /// <summary>
    /// Starts Attachments empty so attachments can be added to a new action before saving.
    /// </summary>
    public MimsJobAction()
    {
      Attachments = new HashSet<MimsJobAttachment>();
    }

    [Key]
    public Guid ActionId { get; set; }
    [Column("TicketId")]
    public Guid JobId { get; set; }
    public DateTime ActionDate { get; set; }
    [Required]
    [StringLength(50)]
    public string ActionerUserName { get; set; }
    [Required]
    [StringLength(50)]
    [Column("TicketHolderName")]
    public string JobHolderName { get; set; }
    public int ActionDurationMinutes { get; set; }
    public bool IsLastAction { get; set; }
    public Guid? PrecedingActionID { get; set; }
    public Guid? PayloadId { get; set; }
    public int Status { get; set; }

    public virtual MimsJob Job { get; set; }
    public virtual MimsJobPayload Payload { get; set; }
    public virtual ICollection<MimsJobAttachment> Attachments { get; set; }
  }
}
