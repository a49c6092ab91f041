/*
 * Maps job data in MimsTicketPayload as required xml text in the TicketData column; several
 * actions can refer to one payload, each through its PayloadId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicketPayload")]
  public class MimsJobPayload
  {
    public MimsJobPayload()
    {
      Actions = new HashSet<MimsJobAction>();
    }

    [Key]
    public Guid PayloadId { get; set; }
    [Column("TicketData", TypeName = "xml")]
    [Required]
    public string JobData { get; set; }

    public virtual ICollection<MimsJobAction> Actions { get; set; }
  }
}
