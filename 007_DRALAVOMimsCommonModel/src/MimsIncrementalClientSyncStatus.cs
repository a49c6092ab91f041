/*
 * Maps per-device sync state in MimsIncrementalClientSyncStatus: nullable times of the last full
 * and incremental syncs, a recovery flag and an optional incremental link, with navigations to the
 * device and the incremental.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsIncrementalClientSyncStatus")]
  public class MimsIncrementalClientSyncStatus
  {
    [Key]
    public Guid ID { get; set; }
    public Guid DeviceID { get; set; }
    public DateTime? FullSyncTime { get; set; }
    public DateTime? IncrementalSyncTime { get; set; }
    public bool RequiresRecovery { get; set; }
    public Guid? ArcGISIncrementalID { get; set; }

    public virtual MimsArcGISServerIncremental ArcGISServerIncremental { get; set; }
    public virtual MimsDevice Device { get; set; }
  }
}
