/*
 * Maps a change packet in MimsIncrementalChangePackets: a required file name of up to 500
 * characters, its creation date and an optional link to an ArcGIS server incremental.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
  [Table("MimsIncrementalChangePackets")]
  public class MimsIncrementalChangePacket
  {
    public MimsIncrementalChangePacket()
    {
    }

    [Key]
    public Guid ID { get; set; }
    public Guid? ArcGISIncrementalID { get; set; }
    public DateTime CreationDate { get; set; }
    [Required]
    [StringLength(500)]
    public string Filename { get; set; }

    public virtual MimsArcGISServerIncremental ArcGISServerIncremental { get; set; }
    /// <summary>
    /// The empty constructor doesn't create this collection, so it stays null until it is assigned
    /// or loaded.
    /// </summary>
    public virtual ICollection<MimsIncrementalAcknowledgement> Acknowledgements { get; set; }
  }
}
