/*
 * Maps a scheduled geodatabase snapshot in the MimsGeodatabaseSnapshot table: a cron schedule, a
 * map document file, the snapshot type, flags for scheduled runs, overrides and failure handling,
 * and the result of the last extract. Equality between instances is decided by ID alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace DRALAVO.Mims.Common.Model
{
  [DebuggerDisplay("{Name}")]
  [Table("MimsGeodatabaseSnapshot")]
  public class MimsGeodatabaseSnapshot : IEquatable<MimsGeodatabaseSnapshot>
  {
    public Guid ID { get; set; }
    [Required]
    [StringLength(100)]
    public string Name { get; set; }
    public DateTime? LastExtractDate { get; set; }
    public bool IsEnabled { get; set; }
    [Required]
    [StringLength(50)]
    public string CronSchedule { get; set; }
    [Required]
    [StringLength(250)]
    public string MxdFilename { get; set; }
    public SnapshotType SnapshotType { get; set; }
    public bool LastExtractSuccessful { get; set; }
    public string Message { get; set; }
    public bool StopOnFailure { get; set; }
    public bool RunOnSchedule { get; set; }
    public bool OverrideCronSchedule { get; set; }

    public virtual ICollection<MimsConfigurationGroupSnapshot> GroupSnapshots { get; set; }

    public MimsGeodatabaseSnapshot()
    {
      GroupSnapshots = new HashSet<MimsConfigurationGroupSnapshot>();
    }

    /// <summary>
    /// Compares only the ID, so two instances with different names or schedules but the same ID are
    /// equal, and null gives false. The == operator is not overloaded, so it still compares
    /// references.
    /// </summary>
    public bool Equals(MimsGeodatabaseSnapshot other)
    {
      if (other == null)
      {
        return false;
      }

      return ID == other.ID;
    }
  }
}
