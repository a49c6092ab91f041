/*
 * Maps a job's geometry in MimsTicketLocation; the job's ID is the key, so each job has at most
 * one location, and the location carries a short geometry type and its collection of points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsTicketLocation")]
  public class MimsJobLocation
  {
    public MimsJobLocation()
    {
      Points = new HashSet<MimsJobLocationPoint>();
    }

    [Key]
    [Column("TicketId")]
    public Guid JobId { get; set; }
    public short GeometryType { get; set; }

    public virtual MimsJob Job { get; set; }
    public virtual ICollection<MimsJobLocationPoint> Points { get; set; }
  }
}
