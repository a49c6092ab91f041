/*
 * Maps a job in the MimsTicket table, exposing the TicketId, TicketIdPublic and TicketType columns
 * as ID, Name and JobType, and links the job to its type, actions, location and assigned users.
 * GetLastPayload calls GetLastAction and returns that action's payload text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicket")]
  public class MimsJob
  {
    public MimsJob()
    {
      Actions = new HashSet<MimsJobAction>();
      AssignedUsers = new HashSet<MimsJobUser>();
    }

    [Key]
    [Column("TicketId")]
    public Guid ID { get; set; }
    [Required]
    [StringLength(50)]
    [Column("TicketIdPublic")]
    public string Name { get; set; }
    public DateTime CreationDate { get; set; }
    [StringLength(2000)]
    public string Description { get; set; }
    public byte Priority { get; set; }
    public JobStatus Status { get; set; }
    [Column("TicketType")]
    public Guid JobType { get; set; }
    public DateTime? CompletionDate { get; set; }
    public DateTime? LastUpdateDate { get; set; }

    public MimsJobType MimsJobType { get; set; }
    public ICollection<MimsJobAction> Actions { get; set; }
    public MimsJobLocation Location { get; set; }
    public ICollection<MimsJobUser> AssignedUsers { get; set; }

    /// <summary>
    /// Returns null for a null or empty collection. Otherwise it finds the latest ActionDate and
    /// returns the first action with that date, so ties go to whichever the collection yields
    /// first; for example, with actions at 09:00, 10:00 and 10:00, the first 10:00 action found is
    /// returned. The IsLastAction flag isn't consulted.
    /// </summary>
    public MimsJobAction GetLastAction()
    {
      if (Actions == null || !Actions.Any())
      {
        return null;
      }

      DateTime latestDate = Actions.Max(f => f.ActionDate);
      return Actions.Where(f => f.ActionDate == latestDate).FirstOrDefault();
    }

    public string GetLastPayload()
    {
      MimsJobAction action = GetLastAction();
      if (action == null)
      {
        return null;
      }

      // Returns null when there is no action, when the payload isn't set or loaded, or when the
      // payload has no text.
      return action.Payload?.JobData;
    }
  }
}
